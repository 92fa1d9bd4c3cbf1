using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as play/ does, on a fresh engine, and reads what it prints.</summary>
public abstract class GameTest {
	readonly StringWriter output = new StringWriter();

	protected GameTest() {
		Engine.Output = output;
		Play.Scenes.Start();
	}

	protected string Printed => output.ToString();

	protected static string Scene => SceneManager.GetActiveScene().name;

	protected static void Run(params string[] commands) {
		foreach (string command in commands)
			Play.Program.Run(command);
	}

	/// <summary>Plays a level from the menu, as the highest unlocked one.</summary>
	protected static void PlayLevel(int level) {
		PlayerPrefs.SetInt("level", level);
		Run("click Menu/Play", "wait 1.1");
	}

	protected static bool Shown(string path) => GameObject.Find(path);

	protected static string TextAt(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
}
