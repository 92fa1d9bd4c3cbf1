/*
 * Runs a level and keeps its score. Awake picks a random sky and fog colour, resets the static
 * counters, caches UI elements, reads the level targets and spawns objects at random NavMesh
 * points. Each frame health drains and a clock advances, and health below zero calls the GUI's
 * GameOver. CollectablesManager and EnemyManager call ScoreBoard after changing the static
 * counters; it updates the progress texts and calls the GUI's Win once both targets are met.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using StartApp;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// It is static so pickups and enemies can change it without a reference. Update drains it, and
    /// each enemy kill resets it to 100.
    /// </summary>
    public static float health = 100.0f;
    public static int kills;
    public static int rings;
    Text leveltext;


    Text enemToKill;
    Text ringToCollect;

    Text timeUI;
    /// <summary>
    /// Holds seconds within the current minute, not total play time; Timer resets it to 0 each time
    /// it reaches 60.
    /// </summary>
    public static float time;
    Slider healthUI;

    /// <summary>
    /// Level fills these targets from the saved level number, and ScoreBoard compares kills and
    /// rings against them.
    /// </summary>
    int villagers;
    int collectables;
    int powerups;

    /// <summary>
    /// This is the health lost per second: from 100 with no kills, health falls below zero after
    /// about 200 seconds.
    /// </summary>
    const float coef = 0.5f;

    Camera playerCam;
    void Awake ()
    {
        playerCam = GameObject.Find("Player/Camera").GetComponent<Camera>();

        Color32[] colors = new Color32[10];
        colors[0] = new Color32(53, 95, 93, 255);
        colors[1] = new Color32(53, 95, 71, 255);
        colors[2] = new Color32(124, 79, 32, 255);
        colors[3] = new Color32(168, 100, 168, 255);
        colors[4] = new Color32(163, 211, 156, 255);
        colors[5] = new Color32(68, 14, 98, 255);
        colors[6] = new Color32(64, 102, 24, 255);
        colors[7] = new Color32(76, 23, 23, 255);
        colors[8] = new Color32(251, 175, 73, 255);
        colors[9] = new Color32(153, 134, 117, 255);

        // Integer Random.Range excludes the maximum, so the index runs 0 to 9 and every colour can
        // be picked.
        Color32 picked = colors[Random.Range(0, colors.Length)];
        playerCam.backgroundColor = picked;

        RenderSettings.fogColor = picked;
        RenderSettings.fog = true;
        RenderSettings.ambientLight = Color.gray;


        // Static values outlive a scene, so each level start resets them here.
        health = 100.0f;
        kills = 0;
        rings = 0;
        time = 0.0f;

        leveltext = GameObject.Find("CurrentLevel").GetComponent<Text>();
        enemToKill = GameObject.Find("killbg/current").GetComponent<Text>();
        ringToCollect = GameObject.Find("collectbg/current").GetComponent<Text>();


        timeUI = GameObject.Find("OnPlay/Time").GetComponent<Text>();
        healthUI = GameObject.Find("PlayerBar/Slider").GetComponent<Slider>();

        // Level writes the three target fields through out. Spawn then places a fixed 15
        // villagers, 10 rings and 3 powerups whatever those targets are.
        Level(out villagers, out collectables, out powerups);
        Spawn(15, 10, 3);

        
    }

	void Start () {

        // This runs in Start, after Awake has cached the Text references that ScoreBoard writes
        // to.
        ScoreBoard();
        GameObject.Find("Kill/Text").GetComponent<Text>().text = "Kill " + villagers + " Enemies";
        GameObject.Find("Collect/Text").GetComponent<Text>().text = "Collect " + collectables + " Rings";
        StartAppWrapper.init();
        StartAppWrapper.loadAd();

        // A Unity Ads ad is shown when one is ready. Otherwise a StartApp ad is shown and the next
        // one is loaded.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();


        }
        else
        {
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd();
        }



    }
	
	void Update () {

        // Scaling by Time.deltaTime keeps the drain independent of frame rate; at 60 fps each
        // frame removes about 0.0083.
        health -= coef * Time.deltaTime;
        healthUI.value = health;

        Timer();

        // GameOver is called on every frame in which health stays below zero.
        if (health < 0.0f) {



            UIManager gameOver = GameObject.Find("GUI").GetComponent<UIManager>();


            gameOver.GameOver();
        }
	}

    public void ScoreBoard() {

		string killString = kills.ToString ();
		string ringString = rings.ToString ();

		string villagersString = villagers.ToString ();
		string collectablesString = collectables.ToString ();

        // GetInt returns 0 when the key is missing, so the label then reads Level 0.
        int updateLvl = PlayerPrefs.GetInt("currentLevel");


        leveltext.text = "Level " + updateLvl;


        //if all ring collected
        if (rings >= collectables) {
			// GameObject.Find only returns active objects, so once the panel is hidden this check
			// fails and SetActive is not repeated.
			if (GameObject.Find ("collectbg")) {
				GameObject.Find ("collectbg").SetActive (false);

			}
		} else {

			ringToCollect.text = ringString + "/" + collectablesString ;
				
		}

        //if all villagers killed
		if (kills >= villagers) {
			// Uses the same rule as the ring panel: once hidden, Find no longer returns this
			// panel.
			if (GameObject.Find ("Quests/Kill/killbg")) {
				GameObject.Find ("Quests/Kill/killbg").SetActive (false);
			}
		} 
		else {

			enemToKill.text = killString+"/"+villagersString ;

		}

      
        // With an unknown level both targets stay 0, so the first ScoreBoard call in Start already
        // meets them and calls Win. After both targets are reached, every later ScoreBoard call
        // calls Win again.
        if (kills >= villagers && rings >= collectables) {

		

			UIManager winPanel = GameObject.Find ("GUI").GetComponent<UIManager>();

            winPanel.Win();
            Debug.Log("Success");
            
        }
    }

    /// <summary>
    /// Needs a baked NavMesh. vertexIndex is the first index of a random triangle, at most
    /// Length - 3, so vertexIndex + 2 stays inside indices. Lerping two corners, then toward the
    /// third, gives a point in that triangle.
    /// </summary>
    Vector3 GetRandomLocation()
    {
        // The triangulation is recomputed on each call, and Spawn makes one call per placed
        // object.
        NavMeshTriangulation navMeshData = NavMesh.CalculateTriangulation();
        // For example, 30 indices give 10 triangles, Range(0, 10) yields 0 to 9 and vertexIndex
        // runs 0 to 27. With no NavMesh the length is 0, Range returns 0 and indices[0] throws.
        int vertexIndex = Random.Range(0, navMeshData.indices.Length / 3) * 3;

        // select random triangle and interpolate a random position in it
        Vector3 randomPosition = Vector3.Lerp(navMeshData.vertices[navMeshData.indices[vertexIndex]], navMeshData.vertices[navMeshData.indices[vertexIndex + 1]], Random.value);
        randomPosition = Vector3.Lerp(randomPosition, navMeshData.vertices[navMeshData.indices[vertexIndex + 2]], Random.value);

        return randomPosition;
    }

    public void Spawn(int villagers, int collectables, int powerups) {
        // These are prefab names under Resources. A missing name makes Resources.Load return null,
        // and Instantiate then throws.
        string[] container = {"male_01", "male_02", "male_03", "male_04", "male_05", "male_06", "monk_01", "monk_02", "female_01", "female_02", "female_03", "female_04"};
        string[] colContainer = {"PowerRingBlue", "PowerRingGreen", "PowerRingPurple", "PowerRingRed", "PowerRingYellow"};
        string pwrContainer = "PowerupHealth";

        if (villagers != 0) {        
			int villagersCount = 0;
		
			// Numbering starts at 1 on every call, so each replacement spawned by Spawn(1, 0, 0)
			// is named Enemy1.
			for (int ct = 0; ct < villagers; ct++) {
				villagersCount++;
				var enemy = Instantiate (Resources.Load ("Villagers/" + container[Random.Range (0, container.Length)]), GetRandomLocation(), Quaternion.identity) as GameObject;
				enemy.name = "Enemy" + villagersCount;
			}
		}

		if (collectables != 0) {
			int collectablesCount = 0;
			for (int ct = 0; ct < collectables; ct++) {
				collectablesCount++;
				// Each ring picks one of the five colour prefabs on its own roll, so colours can
				// repeat.
				var collect = Instantiate (Resources.Load ("Collectables/" + colContainer[Random.Range(0, colContainer.Length)]),  GetRandomLocation(), Quaternion.identity) as GameObject;
				collect.name = "Collectable" + collectablesCount;
			}

		}

		if (powerups != 0) {
			int powerupsCount = 0;
			for (int ct = 0; ct < powerups; ct++) {
				powerupsCount++;
				// Every powerup uses the same health prefab.
				var pwr = Instantiate (Resources.Load ("Powerups/" + pwrContainer), GetRandomLocation(), Quaternion.identity) as GameObject;
				pwr.name = "PowerUp" + powerupsCount;
			}

		}
    }

    public void Timer() {
        time += Time.deltaTime;

        // The text is set before the rollover check. A frame that carries time from 59.98 to 60.01
        // shows 0:60 before minutes becomes 1. Seconds are not zero-padded, so the clock reads
        // 1:5, not 1:05.
        timeUI.text = minutes + ":" + (int)time;

        // Resetting to 0 drops the fraction past 60. Because of the else, the minute rollover is
        // checked only on frames without a second rollover.
        if (time >= 60)
        {
            minutes++;
            time = 0;

        }
        else if (minutes >= 60)
        {
            hourCount++;
            minutes = 0;
        }


    }
    /// <summary>
    /// These are ordinary instance fields, though declared after the methods. Timer displays
    /// minutes, and hourCount counts 60-minute rollovers.
    /// </summary>
    int minutes = 0;
    int hourCount = 0;

    void Level(out int villagers, out int collectables, out int powerups) {

        // This is 0 when no level has been saved.
        int updateLvl = PlayerPrefs.GetInt("currentLevel");

        villagers = 0;
        collectables = 0;
        powerups = 0;


		// Levels 1 to 100 set villagers equal to the level, while collectables rise in steps: 1 at
		// level 1, 2 at 2-3, 3 at 4-9, 4 at 10-15, 5 at 16-20, 6 at 21-30, 7 at 31-45, 8 at 46-59,
		// 9 at 60-70 and 10 at 71-100. Powerups stay 0 in every case. Any other number, such as 0
		// or 101, leaves all three at 0.
		switch (updateLvl) {

		case 1:
			villagers = 1;
			collectables = 1;
			powerups = 0;
			break;
		case 2:
			villagers = 2;
			collectables = 2;
			powerups = 0;
			break;
		case 3:
			villagers = 3;
			collectables = 2;
			powerups = 0;
			break;
		case 4:
			villagers = 4;
			collectables = 3;
			powerups = 0;
			break;
		case 5:
			villagers = 5;
			collectables = 3;
			powerups = 0;
			break;
		case 6:
			villagers = 6;
			collectables = 3;
			powerups = 0;
			break;
		case 7:
			villagers = 7;
			collectables = 3;
			powerups = 0;
			break;
		case 8:
			villagers = 8;
			collectables = 3;
			powerups = 0;
			break;
		case 9:
			villagers = 9;
			collectables = 3;
			powerups = 0;
			break;
		case 10:
			villagers = 10;
			collectables = 4;
			powerups = 0;
			break;
		case 11:
			villagers = 11;
			collectables = 4;
			powerups = 0;
			break;
		case 12:
			villagers = 12;
			collectables = 4;
			powerups = 0;
			break;
		case 13:
			villagers = 13;
			collectables = 4;
			powerups = 0;
			break;
		case 14:
			villagers = 14;
			collectables = 4;
			powerups = 0;
			break;
		case 15:
			villagers = 15;
			collectables = 4;
			powerups = 0;
			break;
		case 16:
			villagers = 16;
			collectables = 5;
			powerups = 0;
			break;
		case 17:
			villagers = 17;
			collectables = 5;
			powerups = 0;
			break;
		case 18:
			villagers = 18;
			collectables = 5;
			powerups = 0;
			break;
		case 19:
			villagers = 19;
			collectables = 5;
			powerups = 0;
			break;
		case 20:
			villagers = 20;
			collectables = 5;
			powerups = 0;
			break;
		case 21:
			villagers = 21;
			collectables = 6;
			powerups = 0;
			break;
		case 22:
			villagers = 22;
			collectables = 6;
			powerups = 0;
			break;
		case 23:
			villagers = 23;
			collectables = 6;
			powerups = 0;
			break;
		case 24:
			villagers = 24;
			collectables = 6;
			powerups = 0;
			break;
		case 25:
			villagers = 25;
			collectables = 6;
			powerups = 0;
			break;
		case 26:
			villagers = 26;
			collectables = 6;
			powerups = 0;
			break;
		case 27:
			villagers = 27;
			collectables = 6;
			powerups = 0;
			break;
		case 28:
			villagers = 28;
			collectables = 6;
			powerups = 0;
			break;
		case 29:
			villagers = 29;
			collectables = 6;
			powerups = 0;
			break;
		case 30:
			villagers = 30;
			collectables = 6;
			powerups = 0;
			break;
		case 31:
			villagers = 31;
			collectables = 7;
			powerups = 0;
			break;
		case 32:
			villagers = 32;
			collectables = 7;
			powerups = 0;
			break;
		case 33:
			villagers = 33;
			collectables = 7;
			powerups = 0;
			break;
		case 34:
			villagers = 34;
			collectables = 7;
			powerups = 0;
			break;
		case 35:
			villagers = 35;
			collectables = 7;
			powerups = 0;
			break;
		case 36:
			villagers = 36;
			collectables = 7;
			powerups = 0;
			break;
		case 37:
			villagers = 37;
			collectables = 7;
			powerups = 0;
			break;
		case 38:
			villagers = 38;
			collectables = 7;
			powerups = 0;
			break;
		case 39:
			villagers = 39;
			collectables = 7;
			powerups = 0;
			break;
		case 40:
			villagers = 40;
			collectables = 7;
			powerups = 0;
			break;
		case 41:
			villagers = 41;
			collectables = 7;
			powerups = 0;
			break;
		case 42:
			villagers = 42;
			collectables = 7;
			powerups = 0;
			break;
		case 43:
			villagers = 43;
			collectables = 7;
			powerups = 0;
			break;
		case 44:
			villagers = 44;
			collectables = 7;
			powerups = 0;
			break;
		case 45:
			villagers = 45;
			collectables = 7;
			powerups = 0;
			break;
		case 46:
			villagers = 46;
			collectables = 8;
			powerups = 0;
			break;
		case 47:
			villagers = 47;
			collectables = 8;
			powerups = 0;
			break;
		case 48:
			villagers = 48;
			collectables = 8;
			powerups = 0;
			break;
		case 49:
			villagers = 49;
			collectables = 8;
			powerups = 0;
			break;
		case 50:
			villagers = 50;
			collectables = 8;
			powerups = 0;
			break;
		case 51:
			villagers = 51;
			collectables = 8;
			powerups = 0;
			break;
		case 52:
			villagers = 52;
			collectables = 8;
			powerups = 0;
			break;
		case 53:
			villagers = 53;
			collectables = 8;
			powerups = 0;
			break;
		case 54:
			villagers = 54;
			collectables = 8;
			powerups = 0;
			break;
		case 55:
			villagers = 55;
			collectables = 8;
			powerups = 0;
			break;
		case 56:
			villagers = 56;
			collectables = 8;
			powerups = 0;
			break;
		case 57:
			villagers = 57;
			collectables = 8;
			powerups = 0;
			break;
		case 58:
			villagers = 58;
			collectables = 8;
			powerups = 0;
			break;
		case 59:
			villagers = 59;
			collectables = 8;
			powerups = 0;
			break;
		case 60:
			villagers = 60;
			collectables = 9;
			powerups = 0;
			break;
		case 61:
			villagers = 61;
			collectables = 9;
			powerups = 0;
			break;
		case 62:
			villagers = 62;
			collectables = 9;
			powerups = 0;
			break;
		case 63:
			villagers = 63;
			collectables = 9;
			powerups = 0;
			break;
		case 64:
			villagers = 64;
			collectables = 9;
			powerups = 0;
			break;
		case 65:
			villagers = 65;
			collectables = 9;
			powerups = 0;
			break;
		case 66:
			villagers = 66;
			collectables = 9;
			powerups = 0;
			break;
		case 67:
			villagers = 67;
			collectables = 9;
			powerups = 0;
			break;
		case 68:
			villagers = 68;
			collectables = 9;
			powerups = 0;
			break;
		case 69:
			villagers = 69;
			collectables = 9;
			powerups = 0;
			break;
		case 70:
			villagers = 70;
			collectables = 9;
			powerups = 0;
			break;
		case 71:
			villagers = 71;
			collectables = 10;
			powerups = 0;
			break;
		case 72:
			villagers = 72;
			collectables = 10;
			powerups = 0;
			break;
		case 73:
			villagers = 73;
			collectables = 10;
			powerups = 0;
			break;
		case 74:
			villagers = 74;
			collectables = 10;
			powerups = 0;
			break;
		case 75:
			villagers = 75;
			collectables = 10;
			powerups = 0;
			break;
		case 76:
			villagers = 76;
			collectables = 10;
			powerups = 0;
			break;
		case 77:
			villagers = 77;
			collectables = 10;
			powerups = 0;
			break;
		case 78:
			villagers = 78;
			collectables = 10;
			powerups = 0;
			break;
		case 79:
			villagers = 79;
			collectables = 10;
			powerups = 0;
			break;
		case 80:
			villagers = 80;
			collectables = 10;
			powerups = 0;
			break;
		case 81:
			villagers = 81;
			collectables = 10;
			powerups = 0;
			break;
		case 82:
			villagers = 82;
			collectables = 10;
			powerups = 0;
			break;
		case 83:
			villagers = 83;
			collectables = 10;
			powerups = 0;
			break;
		case 84:
			villagers = 84;
			collectables = 10;
			powerups = 0;
			break;
		case 85:
			villagers = 85;
			collectables = 10;
			powerups = 0;
			break;
		case 86:
			villagers = 86;
			collectables = 10;
			powerups = 0;
			break;
		case 87:
			villagers = 87;
			collectables = 10;
			powerups = 0;
			break;
		case 88:
			villagers = 88;
			collectables = 10;
			powerups = 0;
			break;
		case 89:
			villagers = 89;
			collectables = 10;
			powerups = 0;
			break;
		case 90:
			villagers = 90;
			collectables = 10;
			powerups = 0;
			break;
		case 91:
			villagers = 91;
			collectables = 10;
			powerups = 0;
			break;
		case 92:
			villagers = 92;
			collectables = 10;
			powerups = 0;
			break;
		case 93:
			villagers = 93;
			collectables = 10;
			powerups = 0;
			break;
		case 94:
			villagers = 94;
			collectables = 10;
			powerups = 0;
			break;
		case 95:
			villagers = 95;
			collectables = 10;
			powerups = 0;
			break;
		case 96:
			villagers = 96;
			collectables = 10;
			powerups = 0;
			break;
		case 97:
			villagers = 97;
			collectables = 10;
			powerups = 0;
			break;
		case 98:
			villagers = 98;
			collectables = 10;
			powerups = 0;
			break;
		case 99:
			villagers = 99;
			collectables = 10;
			powerups = 0;
			break;
		// This is the highest level handled: 100 villagers and 10 rings.
		case 100:
			villagers = 100;
			collectables = 10;
			powerups = 0;
			break;


		}

    }

}
