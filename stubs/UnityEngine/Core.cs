// Stand-in for Unity's UnityEngine value types and static services (Vector3, Quaternion, Color,
// Color32, Random, Time, PlayerPrefs, Resources, RenderSettings, Application, Input, KeyCode,
// Debug, WaitForSeconds, AsyncOperation, RequireComponent): the members the scripts use, plus
// Resources.Register, Input.Press and Input.SetAxis for play/. PlayerPrefs live in memory for the run.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class Random {
		static readonly System.Random draw = new System.Random();

		/// <summary>The upper bound is left out.</summary>
		public static int Range(int min, int max) => min < max ? draw.Next(min, max) : min;
		public static float Range(float min, float max) => min + value * (max - min);
		public static float value => (float)draw.NextDouble();
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>The frame's step times timeScale.</summary>
		public static float deltaTime;
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static void Save() { }
	}

	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Makes an asset loadable at path; a GameObject becomes a prefab, outside every scene.</summary>
		public static void Register(string path, Object asset) {
			assets[path] = asset;
			if (asset is GameObject prefab)
				Engine.objects.RemoveAll(o => o.Under(prefab));
		}

		public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
	}

	public static class RenderSettings {
		public static Color fogColor;
		public static bool fog;
		public static Color ambientLight;
	}

	public static class Application {
		public static string identifier = "";

		public static void OpenURL(string url) => Engine.Print("Open URL: " + url);

		/// <summary>Sends OnApplicationQuit to the scripts and ends the program.</summary>
		public static void Quit() => Engine.Quit();
	}

	public enum KeyCode { None, E, R, T, Y, Escape }

	/// <summary>A pressed key or button counts as down and up for one frame; an axis holds its value.</summary>
	public static class Input {
		static readonly HashSet<string> pressed = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void Press(string keyOrButton) => pressed.Add(keyOrButton);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
		public static bool GetKeyUp(KeyCode key) => GetKeyDown(key);

		internal static void Clear(bool axesToo = true) {
			pressed.Clear();
			if (axesToo)
				axes.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) => Engine.Print(message.ToString());
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>A scene load: progress stays exactly 0.9 until allowSceneActivation lets it switch.</summary>
	public class AsyncOperation {
		public bool allowSceneActivation = true;
		public bool isDone;
		public float progress => isDone ? 1f : 0.9f;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) { }
	}
}
