/*
 * Runs the level select screen. Awake finds 100 buttons named 1 to 100, labels them, unlocks those
 * up to the saved highest level and hides them all, and Start then shows the page holding that
 * level. cLevels shows one page of ten buttons and records it in nav, which LevelNav uses to step
 * a page back or forward. SelectLevel reads the clicked button's name and hands it to LoadLevel,
 * which maps level numbers onto the five numbered scenes and loads them behind the progress bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections;
using System;

public class LevelSelect : MonoBehaviour {

	int lvl;
	int currentLvl;
	int nav;
	
	/// <summary>
	/// Index i holds the button named i + 1.
	/// </summary>
	GameObject[] btn=new GameObject[100];

	GameObject navPrev;
	GameObject navNext;

	GameObject sceneNav;

	GameObject loadScreen;
	AsyncOperation ao;

	GameObject loadingScreenBg;
	Slider loadingBar;
	Text loadingText;
	bool isFakeloadingBar = false;
	float fakeIncrement;
	float fakeTime;

	void Awake(){

		loadScreen = GameObject.Find(@"LoadScreen");
		
		loadingScreenBg = GameObject.Find(@"LoadScreen/LevelSelectBG");
		loadingBar = GameObject.Find(@"LoadScreen/Slider").GetComponent<Slider>();
		loadingText = GameObject.Find(@"LoadScreen/LoadingText").GetComponent<Text>();

		// lvl is the highest unlocked level, and currentLvl is the level last chosen for play.
		lvl = PlayerPrefs.GetInt ("level");
		currentLvl = PlayerPrefs.GetInt ("currentLevel");

		GameObject.Find (@"CurrentLevel").GetComponent<Text> ().text = "Level " + lvl.ToString ();

		for(int i=0;i<=99;i++)
		{
			int j = i + 1;
				
			// Each button is found before the loop hides it, since GameObject.Find skips inactive
			// objects.
			btn[i]= GameObject.Find(@"Levels/Panel/"+j);
			btn[i].GetComponent<Button>().interactable=false;
			GameObject.Find(@"Levels/Panel/"+j+@"/Text").GetComponent<Text>().text=j.ToString();
			
			if(j <= lvl){

				GameObject.Find(@"Levels/Panel/"+j+@"/Lock").SetActive(false);
				btn[i].GetComponent<Button>().interactable=true;
				
			}

			btn[i].SetActive(false);
				
		}

		
		navPrev = GameObject.Find (@"Levels/Prev");
		navNext = GameObject.Find (@"Levels/Next");

		
	}
	void Start(){
		cLevels (lvl);
		loadScreen.SetActive (false);
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Shows the page of ten buttons containing clevels; for example, 37 shows buttons 31 to 40.
	/// Values up to 10 show the first page, and values from 91 up the last.
	/// </summary>
	public void cLevels(int clevels){
		int min = 0;
		int max = 0;
		// Prev is turned off on the first page and on for the second; Next is turned on for the
		// ninth page and off on the last. Other pages leave both buttons as they were.
		if (clevels <= 10)
		{
			navPrev.GetComponent<Button>().interactable=false;
			nav=1;
			min=1;
			max=10;
		}
		else if (clevels >= 11 && clevels <= 20)
		{
			navPrev.GetComponent<Button>().interactable=true;
			nav=2;
			min=11;
			max=20;
		}
		else if (clevels >= 21 && clevels <= 30)
		{
			nav=3;
			min=21;
			max=30;
		}
		else if (clevels >= 31 && clevels <= 40)
		{
			nav=4;
			min=31;
			max=40;
		}
		else if (clevels >= 41 && clevels <= 50)
		{
			nav=5;
			min=41;
			max=50;
		}
		else if (clevels >= 51 && clevels <= 60)
		{
			nav=6;
			min=51;
			max=60;
		}
		else if (clevels >= 61 && clevels <= 70)
		{
			nav=7;
			min=61;
			max=70;
		}
		else if (clevels >= 71 && clevels <= 80)
		{
			nav=8;
			min=71;
			max=80;
		}
		else if (clevels >= 81 && clevels <= 90)
		{
			nav=9;
			min=81;
			max=90;
			navNext.GetComponent<Button>().interactable=true;
		}
		else if (clevels >= 91)
		{
			nav=10;
			min=91;
			max=100;
			navNext.GetComponent<Button>().interactable=false;
		}


		for(int i=0;i<=99;i++)
		{
			btn[i].SetActive(false);
		}
		
		// btn is zero-based, so levels min to max sit at indexes min - 1 to max - 1.
		for(int i=min-1;i<=max-1;i++)
		{
					btn[i].SetActive(true);
		}
	}

	public void SelectLevel()
	{
		string objectName = EventSystem.current.currentSelectedGameObject.name;
		int number;
		// A numbered button stores its number as the current level, which UIManager.Win later
		// compares with the highest unlocked level.
		if (Int32.TryParse (objectName, out number)) {
			PlayerPrefs.SetInt("currentLevel",number);
			
		} else {
			
			if(objectName == "Continue")
			{
				// Continue resolves to the highest unlocked level, which becomes the current level
				// and which LoadLevel then maps onto a scene.
				objectName = PlayerPrefs.GetInt("level").ToString();
				PlayerPrefs.SetInt("currentLevel",PlayerPrefs.GetInt("level"));
				
			}
			
			if(objectName == "Back")
			{
				objectName = "main";
			}
		}
		LoadLevel (objectName);
	}

	
	public void LevelNav()
	{
		string objectName = EventSystem.current.currentSelectedGameObject.name;
		
		if(objectName == "Prev")
		{
			// Pages step by ten from the page on screen, nav, whose last level is nav * 10.
			currentLvl = nav * 10 - 10;
		}
		else if(objectName == "Next")
		{
			// For example, nav 4 gives 50, which cLevels shows as the page 41 to 50, while Prev
			// from page 4 gives 30, the page 21 to 30.
			currentLvl = nav * 10 + 10;
		}

		cLevels (currentLvl);

	}

	public void LoadLevel(string level)
	{
		int number = 0;
		string objectName = string.Empty;
		
		// Numeric names become scene numbers 1 to 5, so 12 gives 2 and 15 gives 5. number stays 0
		// only for names such as main or LevelSelect, which are then loaded by name.
		if (Int32.TryParse (level, out number)) {
			number = number % 5;
			if(number == 0)
				number = 5;
		}
		
		else {
			objectName = level;
		}

		loadScreen.SetActive (true);
		// WaitForSeconds in the coroutine runs on scaled time, so it would never finish with the
		// time scale at 0.
		Time.timeScale=1;
		
		loadingScreenBg.SetActive (true);
		loadingBar.gameObject.SetActive (true);
		loadingText.gameObject.SetActive (true);
		
		loadingText.text = 
			
			"Loading...";
		
		
		if(!isFakeloadingBar)
		{
			if(number == 0)
			{
				StartCoroutine(LoadLevelWithRealProgress (objectName));
			}else{
				StartCoroutine(LoadLevelWithRealProgress (number.ToString()));
			}
		}
		
	}
	
	IEnumerator LoadLevelWithRealProgress(string level)
	{
		yield return new WaitForSeconds (1);
	      ao = SceneManager.LoadSceneAsync(level);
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
