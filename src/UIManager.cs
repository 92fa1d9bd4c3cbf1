/*
 * Runs the in-game interface. Awake resets the time scale, records the active scene name and the
 * current level, and finds the panels and popups, and the buttons call the public methods. Pause
 * and Resume switch the pause popup and move the time scale between 0 and 1. Win may unlock the
 * next level and freezes time two seconds later. NextLevel loads the following numbered scene
 * directly, while LevelMenu and RestartLevel go through SelectLevel and its load screen coroutine.
 * Banners are shown when a popup opens and hidden when play resumes or a scene is left.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System; 

public class UIManager : MonoBehaviour {


	GameObject controller;
	GameObject onPlay;
	GameObject popUps;
	GameObject loadScreen;
	GameObject pause;
	GameObject gameover;
	GameObject win;
	GameObject play;

	Text popTime;
	Text popKills;
	Text popRings;
	AsyncOperation ao;

	GameObject loadingScreenBg;
	Slider loadingBar;
	Text loadingText;
	bool isFakeloadingBar = false;
	float fakeIncrement;
	float fakeTime;
	int currentLevel;
	int restart;

	string activeScene;

	void Awake(){

		// The time scale carries over between scenes, and Pause or Win may have left it at 0.
		Time.timeScale = 1f;

		activeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name;
		currentLevel = PlayerPrefs.GetInt ("currentLevel");
		restart = currentLevel;

		controller = GameObject.Find(@"GUI/Controller");
		onPlay = GameObject.Find(@"GUI/OnPlay");
		popUps = GameObject.Find(@"GUI/Popups");
		loadScreen = GameObject.Find(@"GUI/LoadScreen");

		pause = GameObject.Find(@"Popups/Pause");
		gameover = GameObject.Find(@"Popups/GameOver");
		win = GameObject.Find(@"Popups/Win");

		play = GameObject.Find (@"OnPlay");

		loadingScreenBg = GameObject.Find(@"LoadScreen/LevelSelectBG");
		loadingBar = GameObject.Find(@"LoadScreen/Slider").GetComponent<Slider>();
		loadingText = GameObject.Find(@"LoadScreen/LoadingText").GetComponent<Text>();

		pause.SetActive (true);
		gameover.SetActive (true);
		win.SetActive (true);

		// Whatever their state in the scene, all three popups end up hidden.
		pause.SetActive (false);
		gameover.SetActive (false);
		win.SetActive (false);

		HideBanner ();
	}

	void Start () {
		controller.SetActive (true);
		onPlay.SetActive (true);
		popUps.SetActive (true);
		loadScreen.SetActive (false);

		pause.SetActive (false);
		gameover.SetActive (false);
		win.SetActive (false);
	}

	public void Pause(){
		pause.SetActive (true);
		play.SetActive (false);
		ShowBanner ();
		Time.timeScale = 0f;
	}

	public void Resume(){
		pause.SetActive (false);
		play.SetActive (true);
		HideBanner ();
		Time.timeScale = 1f;
	}

	public void GameOver(){
		gameover.SetActive (true);
		ShowBanner ();
	}

	/// <summary>
	/// Unlocks the next level only when the level won is the highest unlocked one.
	/// </summary>
	public void Win(){
		int level = PlayerPrefs.GetInt ("level");
		// Replaying an earlier level unlocks nothing: winning level 3 with level 5 unlocked leaves
		// level at 5.
		if (currentLevel == level)
			PlayerPrefs.SetInt ("level", level + 1);
		ShowBanner ();
		win.SetActive (true);
		StartCoroutine (WaitForPause ());
	}

	public void LevelMenu(){
		HideBanner ();
		SelectLevel ("LevelSelect");
	}

	public void NextLevel(){
		HideBanner ();

		pause.SetActive (true);
		gameover.SetActive (true);
		win.SetActive (true);

		int level = PlayerPrefs.GetInt ("level");
		int currLvl = PlayerPrefs.GetInt ("currentLevel");

		// Needs a scene named by a number, or Int32.Parse throws. After scene 5 the count wraps
		// back to scene 1.
		int levelActive = Int32.Parse (activeScene) + 1;


		// Advances only to an unlocked level: with currentLevel 7 and level 8, currentLevel
		// becomes 8 and scene 3 loads from scene 2.
		if (currLvl < level) {

			PlayerPrefs.SetInt ("currentLevel", currLvl + 1);


			if (levelActive == 6) {
				UnityEngine.SceneManagement.SceneManager.LoadScene("1");
			} else {
				UnityEngine.SceneManagement.SceneManager.LoadScene(levelActive.ToString ());
			}
		}
	}

	public void RestartLevel(){
		pause.SetActive (true);
		gameover.SetActive (true);
		win.SetActive (true);
		HideBanner ();
		SelectLevel (activeScene);
	}

	public void SelectLevel(string level)
	{
		loadScreen.SetActive (true);
		// The coroutine's WaitForSeconds runs on scaled time, so loading after Pause or Win would
		// stall at 0.
		Time.timeScale=1;
		
		loadingScreenBg.SetActive (true);
		loadingBar.gameObject.SetActive (true);
		loadingText.gameObject.SetActive (true);
		
		loadingText.text = 
			
			"Loading...";
		
		
		if(!isFakeloadingBar)
		{
			StartCoroutine(LoadLevelWithRealProgress (level));
		}
		
	}
	
	void ShowBanner(){
		StartApp.StartAppWrapper.showBanner ();
	}

	void HideBanner(){
		StartApp.StartAppWrapper.hideBanner ();
	}

	IEnumerator WaitForPause(){
		yield return new WaitForSeconds (2);
		Time.timeScale = 0;
	}

	IEnumerator LoadLevelWithRealProgress(string level)
	{
		yield return new WaitForSeconds (1);
		ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(level);
		ao.allowSceneActivation=false;    
		while (!ao.isDone)
		{
			loadingBar.value = ao.progress;
			if(ao.progress == 0.9f)
			{
				ao.allowSceneActivation =true;
				Time.timeScale=1;
			}
			yield return null;
		}
		
		
	}




}
