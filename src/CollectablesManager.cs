/*
 * Makes this object a one-time ring pickup. On contact with a Player-tagged collider it plays its
 * sound, hides its first child and disables its own collider, then destroys itself one second
 * later. Meanwhile it raises the shared GameManager.rings count and refreshes the scoreboard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Advertisements;
using StartApp;

public class CollectablesManager : MonoBehaviour {

void OnTriggerEnter (Collider other) {

		if(other.tag == "Player") {

			GetComponent<AudioSource>().Play();

            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            StartCoroutine(DelayDestroy());
            GameManager.rings++;

            GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            gameManager.ScoreBoard();
            gameObject.GetComponent<Collider>().enabled = false;

            if (GameManager.rings > 1)
            {
                // Integer Random.Range excludes its maximum, so each roll is 0 or 1. The two
                // nested rolls give a one-in-four chance of an ad for every ring after the first.
                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    int randinter = Random.Range(0, 2);
                    if (randinter == 0)
                    {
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

                }
            }

        }						

	}

    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
	
}
