/*
 * When the player enters its trigger, the pickup plays its sound, hides its first child, adds 5
 * health, calls GameManager.Spawn(0, 0, 1), disables its collider so it fires once, and destroys
 * itself a second later.
 */
using UnityEngine;
using System.Collections;

public class PowerUpManager : MonoBehaviour {



	void OnTriggerEnter(Collider other){
		if (other.tag == @"Player") {
			gameObject.GetComponent<AudioSource> ().Play ();
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			StartCoroutine (DelayDestroy ());
			GameManager.health += 5;

			GameManager gameManager = GameObject.Find(@"GameManager").GetComponent<GameManager>();
			gameManager.Spawn (0, 0, 1);
			
	
			gameObject.GetComponent<Collider>().enabled = false;

			
		}
	}

	IEnumerator DelayDestroy(){

		yield return new WaitForSeconds (1);

		Destroy (gameObject);
	}
}
