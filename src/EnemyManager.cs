/*
 * Makes an enemy react to its first hit from a trigger tagged attack_1 or attack_2. The shared
 * kill count rises, health refills to 100, the scoreboard refreshes and one more villager is
 * spawned. Three seconds later an explosion effect appears at this position and is removed after
 * one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using System.Collections.Generic;
using StartApp;

public class EnemyManager : MonoBehaviour {
    bool isShuttingDown;
    GameObject setGameManager;
    GameObject explode;
    bool collide;

    void Awake () {

	}
	

	void OnTriggerEnter (Collider other) {

        

        if (other.tag == "attack_1" && !collide) {
            
			
            GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

            GameManager.kills++;
            GameManager.health = 100.0f;

            gameManager.ScoreBoard();
            gameManager.Spawn(1, 0, 0);
            

            // This is set before the coroutine starts, so later overlaps from either attack tag
            // are ignored and one enemy yields one kill.
            collide = true;
            StartCoroutine(LateCall());
        }

        if (other.tag == "attack_2" && !collide) {
            GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
          
            GameManager.kills++;
            GameManager.health = 100.0f;

            gameManager.ScoreBoard();
            gameManager.Spawn(1, 0, 0);
            collide = true;
            StartCoroutine(LateCall());
        }
    }



    void OnDestroy()
    {
        // OnApplicationQuit sets this flag, so destruction during quit returns at once.
        if (isShuttingDown)
        {
            return;
        }
        if (GameObject.Find("GameManager") != null)
        {

        }
    }

    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }

    IEnumerator LateCall()
    {
        
        yield return new WaitForSeconds(3);
        explode = Instantiate(Resources.Load("Powerups/HexagonBlastRed"), gameObject.transform.position, Quaternion.identity) as GameObject;
        Destroy(explode, 1);
    }
}
