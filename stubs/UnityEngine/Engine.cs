// Stand-in for the Unity player loop and its physics triggers, which play/ drives one frame at a
// time: scene objects, the scripts' messages, coroutines, timed destroys and scene loads. No Unity
// type has this name; it holds the hooks that play/ and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Where the stand-ins print what a player would see.</summary>
		public static TextWriter Output = Console.Out;
		public static bool quit;
		/// <summary>The loaded scene's objects, in the order they were made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();

		class Routine { public MonoBehaviour owner; public IEnumerator steps; public double due; public int frame; }
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
		/// <summary>Scaled seconds since the start; WaitForSeconds and Destroy count on it.</summary>
		static double clock;
		static int frame;

		public static void Print(string line) => Output.WriteLine(line);

		/// <summary>Empties the scene, PlayerPrefs, input, ads and time, as at a fresh start.</summary>
		public static void Reset() {
			objects.Clear();
			routines.Clear();
			destroys.Clear();
			clock = 0;
			quit = false;
			Time.timeScale = 1;
			PlayerPrefs.ints.Clear();
			Input.Clear();
			StartApp.StartAppWrapper.Reset();
			EventSystem.current.currentSelectedGameObject = null;
			SceneManager.Reset();
		}

		/// <summary>One frame: Start, Update, animators, OnGUI, coroutines, destroys, then a pending scene load.</summary>
		public static void Frame(float step = 0.02f) {
			frame++;
			Time.deltaTime = step * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b) && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b) && b.started)
					Call(b, "Update");
			foreach (Animator animator in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Animator>()).Where(a => a != null && a.enabled).ToList())
				animator.Step(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b))
					Call(b, "OnGUI");
			foreach (Routine r in routines.ToList())
				if (!Live(r.owner))
					routines.Remove(r);
				else if (r.frame != frame && clock >= r.due - 1e-4 && !Advance(r))
					routines.Remove(r);
			foreach (var d in destroys.ToList())
				if (clock >= d.due - 1e-4) {
					destroys.Remove(d);
					Remove(d.obj);
				}
			Input.Clear(false);
			SceneManager.EndFrame();
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

		static bool Live(MonoBehaviour b) => b.awoken && b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

		/// <summary>Awake for every script under root (the whole scene when null) that is active and not yet awake.</summary>
		internal static void Wake(GameObject root) {
			MonoBehaviour next;
			while ((next = objects.Where(o => o.activeInHierarchy && (root == null || o.Under(root))).SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(b => !b.awoken)) != null) {
				next.awoken = true;
				Call(next, "Awake");
			}
		}

		/// <summary>Calls a script's own method by name, as Unity sends messages; an exception is printed and the game goes on.</summary>
		internal static void Call(MonoBehaviour b, string message, params object[] args) {
			MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Print(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			var r = new Routine { owner = owner, steps = steps, frame = frame };
			if (Advance(r))
				routines.Add(r);
		}

		static bool Advance(Routine r) {
			try {
				if (!r.steps.MoveNext())
					return false;
			} catch (Exception e) {
				Print(e.GetType().Name + " in a coroutine of " + r.owner.GetType().Name + ": " + e.Message);
				return false;
			}
			r.due = clock + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}

		internal static void Destroy(GameObject obj, float t) => destroys.Add((obj, clock + t));

		static void Remove(GameObject obj) {
			if (obj.destroyed)
				return;
			foreach (Transform child in obj.transform.children.ToList())
				Remove(child.gameObject);
			foreach (MonoBehaviour b in obj.GetComponents<MonoBehaviour>())
				if (b.awoken)
					Call(b, "OnDestroy");
			obj.destroyed = true;
			objects.Remove(obj);
		}

		internal static void Load(string scene, Action build) {
			foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
				Remove(root);
			routines.Clear();
			destroys.Clear();
			Print("Scene: " + scene);
			build();
			Wake(null);
		}

		/// <summary>A trigger contact: OnTriggerEnter on both sides with the other's collider, when both are active and enabled.</summary>
		public static void Touch(GameObject a, GameObject b) {
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy)
				return;
			a.SendMessage("OnTriggerEnter", cb);
			b.SendMessage("OnTriggerEnter", ca);
		}

		internal static void Quit() {
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "OnApplicationQuit");
			Print("Quit");
			quit = true;
		}
	}
}
