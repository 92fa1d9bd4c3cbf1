// Stand-in for Unity's UnityEngine.SceneManagement: scenes are builders that play/ registers by name.
// A load switches at the end of the frame; an async one waits for allowSceneActivation.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(AsyncOperation op, string name)> loading = new List<(AsyncOperation, string)>();
		static string active = "", pending;

		/// <summary>build makes the scene's objects; the engine then wakes them.</summary>
		public static void Register(string name, Action build) => scenes[name] = build;

		public static Scene GetActiveScene() => new Scene { name = active };

		public static void LoadScene(string sceneName) {
			if (Known(sceneName))
				pending = sceneName;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) {
			var op = new AsyncOperation();
			if (Known(sceneName))
				loading.Add((op, sceneName));
			return op;
		}

		static bool Known(string sceneName) {
			if (!scenes.ContainsKey(sceneName))
				Engine.Print("Error: scene '" + sceneName + "' is not registered");
			return scenes.ContainsKey(sceneName);
		}

		internal static void EndFrame() {
			string next = pending;
			int ready = loading.FindIndex(l => l.op.allowSceneActivation);
			if (ready >= 0) {
				loading[ready].op.isDone = true;
				next = loading[ready].name;
			}
			if (next == null)
				return;
			pending = null;
			loading.Clear();
			active = next;
			Engine.Load(next, scenes[next]);
		}

		internal static void Reset() {
			loading.Clear();
			active = "";
			pending = null;
		}
	}
}
