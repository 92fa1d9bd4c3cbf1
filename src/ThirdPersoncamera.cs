using UnityEngine;

public class ThirdPersoncamera : MonoBehaviour {

	public Transform player;
	public Vector3 lookOffset = new Vector3(0, 1, 0);
	public float distance = 5;
	public float cameraSpeed = 8; 
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		Vector3 lookTarget = player.position + lookOffset;
		transform.LookAt (lookTarget);
		// The camera only closes in and never backs away, so it can end up closer than distance.
		if (Vector3.Distance (transform.position, lookTarget) > distance) {
			transform.Translate (0, 0, cameraSpeed * Time.deltaTime);
		} 
	}

}
