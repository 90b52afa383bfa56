/*
 * Flies a rigidbody aircraft whose controls and game flow run through PlayerPrefs keys. Start
 * resets the flags, and Update polls "anima", "snd" and "playIt" each frame to start the take-off
 * animation, apply the engine sound once and gate steering. FixedUpdate turns keyboard, on-screen
 * wheel or device-tilt input into a target rotation and pushes the body forward on every step.
 * Trigger and collision callbacks turn tagged objects into state: "Now" unlocks pitch, "landing"
 * shows the brakes and completes the level, and "Finish" or "Destory" set the static dead flag.
 */
using UnityEngine;
using System.Collections;

public class PlayerControlers : MonoBehaviour
{
		/// <summary>
		/// Update recomputes this every frame, so the true set in Start lasts only until the first
		/// Update.
		/// </summary>
		private bool PlayIt;
		public bool Anima;

		/// <summary>
		/// Static, so all instances share it, and it stays set across scene loads until some code
		/// resets it.
		/// </summary>
		public static bool dead = false;

		public GameObject surface; // link a (thin 3d)surface object to the script

		public float Altitude; // our "height above terrain" value

		public GameObject wheel;

		public GameObject engineSound;

		public GameObject Explosion;

		public GameObject breaks;
				

		public float turnSpeed = 10.0f;
		public float maxTurnLean = 50.0f;
	    public float maxTilt = 30.0f;
		public float sensitivity = 10.0f;
		public float forwardForce = 1.0f;

		private float normalizedSpeed = 0.2f;
		/// <summary>
		/// Target angles in degrees: yaw (y) keeps accumulating input, while roll (z) and pitch (x)
		/// ease toward limits scaled by the input.
		/// </summary>
		private Vector3 euler = new Vector3(0.0f, 0.0f, 0.0f);

		public bool horizontalOrientation = true;

		/// <summary>
		/// Stays 1 until anim runs and sets it to 2, which lets Update apply the sound setting.
		/// </summary>
		private int takeOffStage = 1; // animation trigger;

		/// <summary>
		/// Easing fraction for pitch, so each physics step closes 7.5% of the gap to the target
		/// tilt.
		/// </summary>
		private float sens = 0.075f;

		private bool doOnce = true;

//		RUNS AT THE START OF THE SCRIPT///////////////////////////
		void Start ()
		{

				// Armed here so the landing trigger completes the level only once.
				PlayerPrefs.SetInt ("gameFinish", 1);


				// Pitch input stays locked until a "Now" trigger sets this to 1.
				PlayerPrefs.SetInt ("PlaneIs", 0);
				PlayIt = true;

				off ();

				PlayerPrefs.SetInt ("playIt", 0);

				if (PlayerPrefs.GetString ("choose") == "accel") {
						wheel.SetActive (false);
				}

		}




//		RUNS BEFORE START FUNCTION///////////////////////////
		void Awake ()
		{
				if (horizontalOrientation) {
						Screen.orientation = ScreenOrientation.LandscapeLeft;

				} else {	
						Screen.orientation = ScreenOrientation.Portrait;
				}
		}


//		CALCULATION ALTITUDE//////////////////////

		void CalculateAltitude ()
		{
				// The ray starts 10 units below the aircraft and adding 10 back measures from the
				// aircraft itself: a hit 35 units down the ray gives an Altitude of 45.
				Ray ray = new Ray (transform.position - (10) * Vector3.up, -Vector3.up);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
						Altitude = hit.distance + 10;
				} else {
						// With nothing below, the world height is used instead.
						Altitude = transform.position.y;
				}
		}

//		RUNS ONCE PER FRAME///////////////////////
		void Update ()
		{
				CalculateAltitude ();




				if (PlayerPrefs.GetInt ("anima") == 1) {
						anim ();

				}


				if (takeOffStage == 2) {

						// The sound setting is applied once, and only after anim has set takeOffStage to 2.
						// Later changes to "snd" are not picked up.
						if (PlayerPrefs.GetInt ("snd") == 0 && doOnce) {
								doOnce = false;
								engineSound.GetComponent<AudioSource> ().enabled = false;
						} else if (PlayerPrefs.GetInt ("snd") == 1 && doOnce) {
								doOnce = false;
								engineSound.GetComponent<AudioSource> ().enabled = true;
						}
				}




				// Keeps the screen on during play.
				Screen.sleepTimeout = SleepTimeout.NeverSleep;


				



				// Steering runs only while "playIt" is 1 and Anima holds. Start clears "playIt",
				// so control waits until it is set to 1.
				if (PlayerPrefs.GetInt ("playIt") == 1 && Anima) {

						PlayIt = true;

				} else {
						PlayIt = false;
				}

		}
//		COLLIDER ON COLLISION ENTER//////
		void OnCollisionEnter (Collision collision)
		{

		
				// Only a "Finish" hit spawns an explosion, and only while Anima is true; both tags
				// set dead.
				if (Anima && collision.gameObject.tag == "Finish") {
						Instantiate (Explosion, transform.position, Quaternion.identity);
						dead = true;
				}
				if (collision.gameObject.tag == "Destory") {
						dead = true;
				}
		}
//		TRIGGER///////////////////

		void OnTriggerStay (Collider other)
		{
				if (other.gameObject.tag == "landing") {
						breaks.SetActive (true);
						Debug.Log ("landing");

						// OnTriggerStay fires on every physics step inside the trigger, so
						// clearing "gameFinish" makes LevelGen.comp be set once.
						if (PlayerPrefs.GetInt ("gameFinish") == 1) {
								LevelGen.comp = true;
								PlayerPrefs.SetInt ("gameFinish", 0);
						}

				}


		}




		void OnTriggerExit (Collider other)
		{
				if (other.gameObject.tag == "landing") {
						breaks.SetActive (false);
				}
		}







		void OnTriggerEnter (Collider other)
		{
				if (other.gameObject.tag == "Now") {
						Debug.Log ("Now u can Lift The Plane");
						// Unlocks the pitch branches in FixedUpdate.
						PlayerPrefs.SetInt ("PlaneIs", 1);

				}


				if (other.gameObject.tag == "landing") {
						breaks.SetActive (true);
				}






		}


//		FIXED UPDATE OR PLANE SPEED///////////////

		void FixedUpdate ()
		{

				if (PlayIt) {
						// On desktop, the keyboard axes and rotateSteer.wheelRow both add to yaw
						// and roll, and "choose" is not read.
						if (SystemInfo.deviceType == DeviceType.Desktop) { // USING KEYBOARD FOR MOVE THE PLAYER//
								euler.y += Input.GetAxis ("Horizontal") * turnSpeed;
								// Roll eases 5% per step toward the lean limit: full right input
								// targets -50 degrees, so starting from 0 the first step gives
								// -2.5.
								euler.z = Mathf.Lerp (euler.z, -Input.GetAxis ("Horizontal") * maxTurnLean, 0.05f);
								euler.x = Mathf.Lerp (euler.x, -Input.GetAxis ("Vertical") * maxTilt, sens);
								euler.y += rotateSteer.wheelRow * turnSpeed;
								euler.z = Mathf.Lerp (euler.z, -rotateSteer.wheelRow * maxTurnLean, 0.05f);

								// "up" picks the pitch direction and "values" its size. With up 1
								// and values 1 the target is -30 degrees, so the first step from 0
								// gives -2.25. "released" eases back to level and clears "values".
								if (PlayerPrefs.GetInt ("up") == 1 && PlayerPrefs.GetInt ("released") == 0 && PlayerPrefs.GetInt ("PlaneIs") == 1) {
										euler.x = Mathf.Lerp (euler.x, -PlayerPrefs.GetFloat ("values") * maxTilt, sens);

								} else if (PlayerPrefs.GetInt ("up") == -1 && PlayerPrefs.GetInt ("released") == 0 && PlayerPrefs.GetInt ("PlaneIs") == 1) {
										euler.x = Mathf.Lerp (euler.x, PlayerPrefs.GetFloat ("values") * maxTilt, sens);
								} else if (PlayerPrefs.GetInt ("released") == 1) {
										euler.x = Mathf.Lerp (euler.x, 0 * maxTilt, sens);
										PlayerPrefs.SetFloat ("values", 0);
								}
								Quaternion target = Quaternion.Euler (euler);
								// Quaternion.Lerp clamps its fraction to 1, so with sensitivity 10
								// the rotation is set straight to the target.
								transform.rotation = Quaternion.Lerp (transform.rotation, target, sensitivity);
						} else if (PlayerPrefs.GetString ("choose") == "wheel") { // IF YOU CHOOSE WHEEL
								euler.y += rotateSteer.wheelRow * turnSpeed;
								euler.z = Mathf.Lerp (euler.z, -rotateSteer.wheelRow * maxTurnLean, 0.05f);


								if (PlayerPrefs.GetInt ("up") == 1 && PlayerPrefs.GetInt ("released") == 0 && PlayerPrefs.GetInt ("PlaneIs") == 1) {
										euler.x = Mathf.Lerp (euler.x, -PlayerPrefs.GetFloat ("values") * maxTilt, sens);

								} else if (PlayerPrefs.GetInt ("up") == -1 && PlayerPrefs.GetInt ("released") == 0 && PlayerPrefs.GetInt ("PlaneIs") == 1) {
										euler.x = Mathf.Lerp (euler.x, PlayerPrefs.GetFloat ("values") * maxTilt, sens);
								} else if (PlayerPrefs.GetInt ("released") == 1) {
										euler.x = Mathf.Lerp (euler.x, 0 * maxTilt, sens);
										PlayerPrefs.SetFloat ("values", 0);
								}



								Quaternion target = Quaternion.Euler (euler);
								transform.rotation = Quaternion.Lerp (transform.rotation, target, sensitivity);
						} else if (PlayerPrefs.GetString ("choose") == "accel") {
								Vector3 acceleration = Input.acceleration;
								// Sideways device tilt (acceleration.x) drives yaw and roll the
								// same way the wheel does.
								euler.y += acceleration.x * turnSpeed;
								euler.z = Mathf.Lerp (euler.z, -acceleration.x * maxTurnLean, 0.05f);

							




								if (PlayerPrefs.GetInt ("up") == 1 && PlayerPrefs.GetInt ("released") == 0 && PlayerPrefs.GetInt ("PlaneIs") == 1) {
										euler.x = Mathf.Lerp (euler.x, -PlayerPrefs.GetFloat ("values") * maxTilt, sens);

								} else if (PlayerPrefs.GetInt ("up") == -1 && PlayerPrefs.GetInt ("released") == 0 && PlayerPrefs.GetInt ("PlaneIs") == 1) {
										euler.x = Mathf.Lerp (euler.x, PlayerPrefs.GetFloat ("values") * maxTilt, sens);
								} else if (PlayerPrefs.GetInt ("released") == 1) {
										euler.x = Mathf.Lerp (euler.x, 0 * maxTilt, sens);
										PlayerPrefs.SetFloat ("values", 0);
								}




								Quaternion target = Quaternion.Euler (euler);
								transform.rotation = Quaternion.Lerp (transform.rotation, target, sensitivity);
						}
				}

		
			
				// This runs outside the PlayIt check, so the body is pushed every step: 0.2 units
				// of force along its local z with the defaults.
				rigidbody.AddRelativeForce (0, 0, normalizedSpeed * forwardForce);

				// "reset" zeroes the accumulated angles once and is then cleared.
				if (PlayerPrefs.GetInt ("reset") == 1) {
						euler = new Vector3 (0.0f, 0.0f, 0.0f);
						PlayerPrefs.SetInt ("reset", 0);
				}
				


		}


		public void anim ()
		{
				animation.Play("airplane_animation");
				// Moving to stage 2 is what lets Update apply the "snd" setting.
				takeOffStage = 2; 
		}

		public void off ()
		{
				Anima = true;
				StartCoroutine ("timerCount2");
				takeOffStage = 1;
				// Clearing "anima" stops Update from calling anim until the key is set to 1 again.
				PlayerPrefs.SetInt ("anima", 0);

				
		}

	
		IEnumerator timerCount2 ()
		{
				
         
				// Waits 0.1 seconds and then ends with no further action.
				yield return new WaitForSeconds(0.1f);
				
		}
}
