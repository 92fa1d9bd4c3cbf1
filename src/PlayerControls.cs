/*
 * Drives the player each frame. It moves and turns the body from the CF2Input axes, counts down
 * four attack cooldowns, and starts an attack with its trigger, effect and sound when its key is
 * pressed and its timer has run out. It also sets the animator's running and idle flags. The
 * animator's current state then decides which attack collider is live and whether the player may
 * move. Falling below a height of -5 sets GameManager.health to 0.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayerControls : MonoBehaviour {
	public float speed = 10.0F;
	public float rotationSpeed = 100.0F;
	/// <summary>
	/// Static, so every instance shares the animator assigned by the last Start to run.
	/// </summary>
	private static Animator anim;
	/// <summary>
	/// updateSpeed and updateRotationSpeed keep the speeds set in Start so they can be restored
	/// after an attack sets them to 0.
	/// </summary>
	private float updateSpeed;
	private float updateRotationSpeed;

	private float footstepsTime = 0.6f;

	GameObject attacking;
	GameObject attacking2;

	AudioSource audio;
	AudioClip footSteps;
	AudioClip atk; 

	ParticleSystem effect_1;
	ParticleSystem effect_2;
	ParticleSystem effect_3;
	ParticleSystem effect_4;

	float cooldown = 3f;

	float cooldownmain = 0.5f;

	/// <summary>
	/// Cooldown left for each of the four attacks, in seconds; 0 means the attack is ready.
	/// </summary>
	float[] timer = new float[4];

	void Awake(){
		
		effect_1 = GameObject.Find (@"Player/Effects/Effect_1").GetComponent<ParticleSystem> ();
		effect_2 = GameObject.Find (@"Player/Effects/Effect_2").GetComponent<ParticleSystem> ();
		effect_3 = GameObject.Find (@"Player/Effects/Effect_3").GetComponent<ParticleSystem> ();
		effect_4 = GameObject.Find (@"Player/Effects/Effect_4").GetComponent<ParticleSystem> ();

		// Stopped here so the effects play only when an attack starts them.
		effect_1.Stop ();
		effect_2.Stop ();
		effect_3.Stop ();
		effect_4.Stop ();


	}

	// Use this for initialization
	void Start () {
		footSteps = Resources.Load ("Sounds/Player/STEPS1") as AudioClip;
		atk = Resources.Load ("Sounds/Player/attack") as AudioClip;
		audio = gameObject.GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
		updateSpeed = speed;
		updateRotationSpeed = rotationSpeed;
		attacking = GameObject.FindWithTag ("attack_1");
		attacking2 = GameObject.FindWithTag ("attack_2");
		// Both attack colliders stay off until the matching animator state turns them on in
		// Update.
		attacking.GetComponent<Collider> ().enabled = false;
		attacking2.GetComponent<Collider> ().enabled = false;

	}
	// Update is called once per frame
	void Update () {

		// speed here is the value left by the previous frame, so a frame after an attack state
		// moves nothing.
		float translation = ControlFreak2.CF2Input.GetAxis (@"Vertical") * speed;
		float rotation = ControlFreak2.CF2Input.GetAxis (@"Horizontal") * rotationSpeed;
		translation *= Time.deltaTime;
		rotation *= Time.deltaTime;
		transform.Translate (0,0, translation);
		transform.Rotate (0, rotation, 0);

		if (timer [0] > 0) {
			timer [0] -= Time.deltaTime;
		} 
		// Clamping at 0 is needed because the ready checks below test for exactly 0, and a
		// subtraction usually overshoots it.
		if (timer [0] < 0) {
			timer [0] = 0;
		}

		if (timer [1] > 0) {
			timer [1] -= Time.deltaTime;
		} 
		if (timer [1] < 0) {
			timer [1] = 0;
		}

		if (timer [2] > 0) {
			timer [2] -= Time.deltaTime;
		} 
		if (timer [2] < 0) {
			timer [2] = 0;
		}

		if (timer [3] > 0) {
			timer [3] -= Time.deltaTime;
		} 
		if (timer [3] < 0) {
			timer [3] = 0;
		}


		if (ControlFreak2.CF2Input.GetButtonDown(@"Jump")) {
			anim.SetTrigger (@"isJumping");
		}
		
		// Translation is 0 while attacking because speed is 0, so the player shows as idle then.
		if (translation != 0) {
			anim.SetBool (@"isRunning", true);
			anim.SetBool (@"isIdle", false);
		} else {
			anim.SetBool (@"isRunning", false);
			anim.SetBool (@"isIdle", true);
		}

		if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.E) && timer[0] == 0) {
			speed = 0;
			rotationSpeed = 0;
			anim.SetTrigger (@"isAttacking_1");
			effect_1.Play ();
			audio.PlayOneShot (atk);
			// The first attack waits cooldownmain, 0.5 seconds; the other three wait cooldown, 3
			// seconds.
			timer[0] = cooldownmain;
		}
		if (ControlFreak2.CF2Input.GetKeyDown (KeyCode.R) && timer[1] == 0) {
			speed = 0;
			rotationSpeed = 0;
			anim.SetTrigger (@"isAttacking_2");
			effect_2.Play ();
			audio.PlayOneShot (atk);
			timer[1] = cooldown;
		}
		if (ControlFreak2.CF2Input.GetKeyDown (KeyCode.T) && timer[2] == 0) {
			speed = 0;
			rotationSpeed = 0;
			anim.SetTrigger (@"isAttacking_3");
			effect_3.Play ();
			audio.PlayOneShot (atk);
			timer[2] = cooldown;
		}
		if (ControlFreak2.CF2Input.GetKeyDown (KeyCode.Y) && timer[3] == 0) {
			speed = 0;
			rotationSpeed = 0;
			anim.SetTrigger (@"isAttacking_4");
			effect_4.Play ();
			audio.PlayOneShot (atk);
			timer[3] = cooldown;
		}


		// The attack collider is live only while the animator is in the matching state, and the
		// player stands still in any attack state; the first block puts the speed back.
		if (anim.GetCurrentAnimatorStateInfo(0).IsName(@"Attack_1")) {
			attacking.GetComponent<Collider>().enabled = true;
			speed = 0;
			rotationSpeed = 0;
		} else {
			attacking.GetComponent<Collider>().enabled = false;
			speed = updateSpeed;
			rotationSpeed = updateRotationSpeed;
		}

		// This block comes after the first one and overrides the speed that block restored, so
		// attacks 2 to 4 also hold the player still.
		if (anim.GetCurrentAnimatorStateInfo(0).IsName(@"Attack_2") || anim.GetCurrentAnimatorStateInfo(0).IsName(@"Attack_3") || anim.GetCurrentAnimatorStateInfo(0).IsName(@"Attack_4")) {
			attacking2.GetComponent<Collider>().enabled = true;
			speed = 0;
			rotationSpeed = 0;
		} else {
			attacking2.GetComponent<Collider>().enabled = false;
		}

		if (gameObject.transform.position.y < -5f) 
		{
			GameManager.health = 0;
		}


	}

	void Footsteps(){
		audio.PlayOneShot (footSteps);
	}
}
