using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartApp.StartAppWrapper.loadAd ();
	}



	// Update is called once per frame
	void Update () {
		// onBackPressed returning true means the ad layer handled the back press; otherwise the
		// app quits.
		if (Input.GetKeyUp (KeyCode.Escape)
			&& !StartApp.StartAppWrapper.onBackPressed (gameObject.name)) {
			exit ();
		}
	}

	private void exit (){
		Application.Quit ();
	}
	
}
