// The engine's part that Unity's scenes and assets play: the scenes "main", "LevelSelect" and "1" to
// "5", built from the scripts and the stand-ins with the buttons wired to the scripts' handlers, and
// the Resources assets (prefabs, silent clips, blank art).
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Play {
	public static class Scenes {
		/// <summary>A fresh start: registers everything, loads "main" and runs its first frame.</summary>
		public static void Start() {
			Engine.Reset();
			Register();
			SceneManager.LoadScene("main");
			Engine.Frame();
			Engine.Frame();
		}

		/// <summary>
		/// Scenes must be registered before any load, since LoadScene ignores unknown names.
		/// Resources.Register takes each GameObject back out of the scene list, so these prefabs
		/// sit outside every scene.
		/// </summary>
		public static void Register() {
			foreach (string villager in new[] { "male_01", "male_02", "male_03", "male_04", "male_05", "male_06", "monk_01", "monk_02", "female_01", "female_02", "female_03", "female_04" })
				Resources.Register("Villagers/" + villager, Prefab(villager, false, typeof(EnemyManager)));
			foreach (string ring in new[] { "PowerRingBlue", "PowerRingGreen", "PowerRingPurple", "PowerRingRed", "PowerRingYellow" })
				Resources.Register("Collectables/" + ring, Prefab(ring, true, typeof(AudioSource), typeof(CollectablesManager)));
			Resources.Register("Powerups/PowerupHealth", Prefab("PowerupHealth", true, typeof(AudioSource), typeof(PowerUpManager)));
			Resources.Register("Powerups/HexagonBlastRed", new GameObject("HexagonBlastRed"));
			foreach (string sound in new[] { "STEPS1", "attack" })
				Resources.Register("Sounds/Player/" + sound, new AudioClip { name = sound });

			SceneManager.Register("main", MainMenu);
			SceneManager.Register("LevelSelect", LevelSelectScreen);
			// Levels 1 to 5 share one builder that takes no argument, so they differ only in the
			// active scene's name.
			for (int i = 1; i <= 5; i++)
				SceneManager.Register(i.ToString(), LevelScene);
		}

		/// <summary>
		/// A prefab is a root with a Collider, a "Model" child when model is set, then the scripts
		/// in the given order; a ring gets Collider, Model, AudioSource, CollectablesManager.
		/// </summary>
		static GameObject Prefab(string name, bool model, params System.Type[] scripts) {
			GameObject prefab = Obj(name);
			prefab.AddComponent<Collider>();
			if (model)
				Obj("Model", prefab);
			foreach (System.Type script in scripts)
				prefab.AddComponent(script);
			return prefab;
		}

		static void MainMenu() {
			// The component must exist before the buttons, because each listener is bound to this
			// instance's methods.
			var index = Obj("Index").AddComponent<Index>();
			Obj("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
			LoadScreen(null);
			GameObject menu = Obj("Menu");
			Button("Play", menu, index.PlayScene);
			Button("SelectLevel", menu, index.SelectLevel);
			Button("Rate", menu, index.Rate);
			Button("MoreApps", menu, index.MoreApps);
		}

		static void LevelSelectScreen() {
			var select = Obj("LevelSelect").AddComponent<LevelSelect>();
			LoadScreen(null);
			Obj("CurrentLevel").AddComponent<Text>();
			GameObject levels = Obj("Levels"), panel = Obj("Panel", levels);
			// All 100 level buttons, Continue and Back share SelectLevel, and Prev and Next share
			// LevelNav, so only the selected object, which Program.Click sets, tells them apart.
			for (int i = 1; i <= 100; i++) {
				GameObject level = Button(i.ToString(), panel, select.SelectLevel);
				Obj("Text", level).AddComponent<Text>();
				Obj("Lock", level);
			}
			Button("Prev", levels, select.LevelNav);
			Button("Next", levels, select.LevelNav);
			Button("Continue", null, select.SelectLevel);
			Button("Back", null, select.SelectLevel);
		}

		static void LevelScene() {
			GameObject player = Obj("Player", null, "Player");
			player.AddComponent<Collider>();
			player.AddComponent<AudioSource>();
			Animator animator = player.AddComponent<Animator>();
			// Step enters the first listed state whose trigger is set, so a later trigger waits a
			// frame. Run lasts while isRunning holds and sends Footsteps once 0.6 s have passed in
			// it, then every 0.6 s.
			animator.AddState("Jump", "isJumping", 0.8f);
			animator.AddState("Attack_1", "isAttacking_1", 0.5f);
			for (int i = 2; i <= 4; i++)
				animator.AddState("Attack_" + i, "isAttacking_" + i, 1);
			animator.AddState("Run", "isRunning", 0, "Footsteps", 0.6f);
			animator.AddState("Idle", "isIdle");
			player.AddComponent<PlayerControls>();
			GameObject camera = Obj("Camera", player);
			camera.AddComponent<Camera>();
			camera.AddComponent<ThirdPersoncamera>().player = player.transform;
			camera.transform.position = new Vector3(0, 3, -10);
			GameObject effects = Obj("Effects", player);
			for (int i = 1; i <= 4; i++)
				Obj("Effect_" + i, effects).AddComponent<ParticleSystem>();
			// Each weapon has its own tag and a Collider, which Engine.Touch needs on both sides.
			Obj("Weapon1", player, "attack_1").AddComponent<Collider>();
			Obj("Weapon2", player, "attack_2").AddComponent<Collider>();

			Obj("GameManager").AddComponent<GameManager>();
			GameObject gui = Obj("GUI");
			var ui = gui.AddComponent<UIManager>();
			Obj("Controller", gui);
			GameObject onPlay = Obj("OnPlay", gui);
			Obj("Time", onPlay).AddComponent<Text>();
			// Pause appears twice: GUI/OnPlay/Pause is the button and GUI/Popups/Pause the popup,
			// so commands name them by full path.
			Button("Pause", onPlay, ui.Pause);
			GameObject popups = Obj("Popups", gui), pause = Obj("Pause", popups), gameOver = Obj("GameOver", popups), win = Obj("Win", popups);
			Button("Resume", pause, ui.Resume);
			Button("NextLevel", win, ui.NextLevel);
			// Each popup gets its own Restart and LevelMenu, reached as GUI/Popups/Win/Restart and
			// the like.
			foreach (GameObject popup in new[] { pause, gameOver, win }) {
				Button("Restart", popup, ui.RestartLevel);
				Button("LevelMenu", popup, ui.LevelMenu);
			}
			LoadScreen(gui);

			Obj("CurrentLevel").AddComponent<Text>();
			GameObject quests = Obj("Quests");
			foreach (string quest in new[] { "Kill", "Collect" }) {
				GameObject panel = Obj(quest, quests);
				Obj("Text", panel).AddComponent<Text>();
				Obj("current", Obj(quest.ToLower() + "bg", panel)).AddComponent<Text>();
			}
			// Slider clamps to [minValue, maxValue], so without maxValue 100 any value over 1
			// would read as 1.
			Obj("Slider", Obj("PlayerBar")).AddComponent<Slider>().maxValue = 100;
			// An 80 by 80 square at y 0, split into triangles 0-1-2 and 0-2-3, is what
			// NavMesh.CalculateTriangulation returns afterwards.
			NavMesh.Bake(new[] { new Vector3(-40, 0, -40), new Vector3(-40, 0, 40), new Vector3(40, 0, 40), new Vector3(40, 0, -40) }, new[] { 0, 1, 2, 0, 2, 3 });
		}

		static void LoadScreen(GameObject parent) {
			GameObject screen = Obj("LoadScreen", parent);
			Obj("LevelSelectBG", screen);
			Obj("Slider", screen).AddComponent<Slider>();
			Obj("LoadingText", screen).AddComponent<Text>();
		}

		static GameObject Button(string name, GameObject parent, UnityAction click) {
			GameObject button = Obj(name, parent);
			button.AddComponent<Button>().onClick.AddListener(click);
			return button;
		}

		/// <summary>
		/// With no parent the object is a scene root; parent?.transform keeps a null parent from
		/// throwing.
		/// </summary>
		static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged") {
			var obj = new GameObject(name) { tag = tag };
			obj.transform.parent = parent?.transform;
			return obj;
		}
	}
}
