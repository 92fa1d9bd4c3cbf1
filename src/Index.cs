/*
 * Runs the main menu. Awake seeds the saved level keys and finds the parts of the load screen, and
 * Start hides the load screen and initialises the ad wrapper. The menu buttons lead through
 * LoadLevel to a coroutine that loads the scene in the background behind a progress bar. The load
 * screen children are found in Awake, while the load screen is still active, because
 * GameObject.Find returns only active objects and Start turns it off afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System.Collections;
using System; 

public class Index : MonoBehaviour {

	GameObject loadScreen;
	AsyncOperation ao;

	GameObject loadingScreenBg;
	Slider loadingBar;
	Text loadingText;
	bool isFakeloadingBar = false;
	float fakeIncrement;
	float fakeTime;
	int currentLevel;

	void Awake(){
		LevelData ();

		loadScreen = GameObject.Find(@"LoadScreen");
		
		loadingScreenBg = GameObject.Find(@"LoadScreen/LevelSelectBG");
		loadingBar = GameObject.Find(@"LoadScreen/Slider").GetComponent<Slider>();
		loadingText = GameObject.Find(@"LoadScreen/LoadingText").GetComponent<Text>();
	
	}

	void Start () {
		loadScreen.SetActive (false);
		StartApp.StartAppWrapper.init ();
	}

	public void PlayScene()
	{
		
		// Levels map onto five scenes named 1 to 5: level 7 gives 7 % 5 = 2 and loads scene 2,
		// while level 10 gives 0, which becomes scene 5.
		int myLevel = PlayerPrefs.GetInt ("level");
		
		int level = myLevel % 5;
		
		
		if(level == 0)
			level = 5;
		
		
	
		PlayerPrefs.SetInt ("currentLevel", myLevel);
	
		
		LoadLevel(level.ToString());
	}
	
	public void SelectLevel()
	{
		LoadLevel("LevelSelect");
	}
	
	public void MoreApps()
	{

	}
	
	public void Rate()
	{
		Application.OpenURL ("market://details?id=com.garvevik.caverun3d");
		AndroidRatingURI.Replace("{0}", Application.identifier);
	}
	
	public void LoadLevel(string level)
	{ 
		loadScreen.SetActive (true);
		
		loadingScreenBg.SetActive (true);
		loadingBar.gameObject.SetActive (true);
		loadingText.gameObject.SetActive (true);
		
		loadingText.text = 
			
			"Loading...";
		
		
		if(!isFakeloadingBar)
			StartCoroutine(LoadLevelWithRealProgress (level));
		
		
	}
	
	IEnumerator LoadLevelWithRealProgress(string level)
	{
		yield return new WaitForSeconds (1);
		ao = SceneManager.LoadSceneAsync(level);
		// With activation held back, progress stops at 0.9 until the check below releases the
		// scene.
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

	void OnGUI(){
		StartApp.StartAppWrapper.showSplash ();
	}

	private const string AndroidRatingURI = "http://play.google.com/store/apps/details?id={0}";

	void LevelData() {
	
		if (!PlayerPrefs.HasKey ("level")) {
			PlayerPrefs.SetInt ("level", 1);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("currentLevel")) {
			PlayerPrefs.SetInt ("currentLevel", 1);
			PlayerPrefs.Save ();
		}
	}
}
