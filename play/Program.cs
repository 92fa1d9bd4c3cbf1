// The start: does the engine's part for the scripts and reads the player's commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play {
	public static class Program {
		static void Main() {
			Scenes.Start();
			string line;
			// Reading stops at end of input or once Application.Quit has set Engine.quit; with
			// redirected input each command is echoed so the printed transcript shows what
			// produced it.
			while (!Engine.quit && (line = Console.ReadLine()) != null) {
				if (Console.IsInputRedirected)
					Console.WriteLine("> " + line);
				Run(line);
			}
		}

		/// <summary>Runs one command; each but show is followed by one frame.</summary>
		public static void Run(string line) {
			// Empty entries are dropped, so a blank line does nothing and doubled spaces do not
			// shift the arguments.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			try {
				switch (words[0]) {
				case "click":
					Click(Find(words[1]), words[1]);
					break;
				case "press":
					UnityEngine.Input.Press(words[1]);
					break;
				case "axis":
					UnityEngine.Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "touch":
					Engine.Touch(Find(words[1]), Find(words[2]));
					break;
				case "wait":
					// Run's closing Frame makes the last frame, so the loop runs one fewer: "wait
					// 1" gives 50 frames of 0.02 s, 49 here and one below; "wait 0" still runs
					// that one.
					for (int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02); frames > 1; frames--)
						Engine.Frame();
					break;
				case "show":
					Show();
					return;
				default:
					Engine.Print("Unknown command: " + line);
					return;
				}
			} catch (NotFound e) {
				Engine.Print("No active object at " + e.Message);
				return;
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
				Engine.Print("Commands: click PATH, press KEY, axis NAME VALUE, touch PATH PATH, wait SECONDS, show");
				return;
			}
			// Input.Clear at the end of this frame drops a press, so a pressed key or button is
			// seen by this frame's Updates only.
			Engine.Frame();
		}

		class NotFound : Exception {
			public NotFound(string path) : base(path) { }
		}

		static GameObject Find(string path) => GameObject.Find(path) ?? throw new NotFound(path);

		static void Click(GameObject obj, string path) {
			Button button = obj.GetComponent<Button>();
			if (button == null || !button.interactable) {
				Engine.Print("Not a button that can be clicked: " + path);
				return;
			}
			// Selecting first lets the handler read EventSystem.current to tell which of the
			// buttons sharing it was clicked.
			EventSystem.current.SetSelectedGameObject(obj);
			button.onClick.Invoke();
		}

		static void Show() {
			foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy)) {
				string path = obj.name;
				for (Transform t = obj.transform.parent; t != null; t = t.parent)
					path = t.gameObject.name + "/" + path;
				if (obj.GetComponent<Text>() is Text text)
					Engine.Print(path + ": " + text.text);
				if (obj.GetComponent<Slider>() is Slider slider)
					Engine.Print(path + ": " + slider.value.ToString(CultureInfo.InvariantCulture) + " (slider)");
				if (obj.GetComponent<Button>() is Button button)
					Engine.Print(path + ": button" + (button.interactable ? "" : ", locked"));
			}
		}
	}
}
