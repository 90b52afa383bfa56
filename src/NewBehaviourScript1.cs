/*
 * Runs one level of the flight game. Start reads the level chosen in menupage1.levelClicked,
 * activates the matching entry of levelss, sets a countdown length and starts timerCount, which
 * starts a fresh copy of itself each second. Update polls static flags set by other scripts:
 * LevelGen.comp for a win and PlayerControlers.dead for a crash. In either case it shows a panel,
 * silences the music and engine, and freezes play with Time.timeScale = 0; timerCount does the
 * same when time runs out. Button handlers, as public methods or through the name switch in
 * OnButtonClk, pause, swap cameras, toggle sound, reset the plane or leave the scene, and each
 * scene exit calls the static Reset and restores timeScale to 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class NewBehaviourScript1 : MonoBehaviour
{

	public GameObject reset;

	/// <summary>
	/// Indexed by levelClicked - 1, so level 1 uses element 0; a levelClicked above the array
	/// length throws when Start indexes it.
	/// </summary>
	public GameObject[] levelss;

	public Text Timer;
	public Text levels;
	public GameObject PlayBtn;
	public GameObject pauseBtn;
	/// <summary>
	/// Seconds remaining, decremented once per timerCount run and copied into Timer.
	/// </summary>
	private float timeLeft;
	public GameObject cameraView;

	public GameObject MoreGames;
	public Camera Cameras1;
	public Camera Cameras2;


	public GameObject mainScreenPanel;
	public GameObject GameOverPanel;
	public GameObject radarpanel;
	public GameObject finishPanel;
	public GameObject crashPanel;
	public GameObject TimeOutPanel;
	private int X = 0;

	private bool viewChange = false;

	public GameObject aircraft;
	public GameObject TimeOutpanel;
	public GameObject gameOverpanel;
	public GameObject FinishPanel;
	public GameObject ReloadBtn;
	public GameObject NextBtn;
	public GameObject MainMenuBtn;
	public GameObject moreGamesBtn2;

	/// <summary>
	/// Set when a crash is seen; blocks the timeout branch and keeps Update from re-enabling the
	/// music.
	/// </summary>
	private bool Crash = false;
	/// <summary>
	/// Set on timeout; keeps Update from re-enabling the music afterwards.
	/// </summary>
	private bool TimeOver = false;

	public GameObject musicBg;
	public GameObject gameOver;
	public GameObject levelComp;
	public GameObject timeOut;
	public GameObject engineSound;

	public GameObject txtInside;

	private float totalTime = 0;
	public GameObject soundoffBtn;
	public GameObject soundonBtn;

	private int lelo = 0;
	private int kjs = 0;
	public GameObject pauseCollider;
	public Text levelComp2;

	public GameObject loadingPage;
	
	public GameObject plane;
	// Use this for initialization
	void Start ()
	{
		// Keeps the screen awake for the whole level.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		PlayerPrefs.SetInt ("reset", 0);
		// "snd" 0 means muted: volume 0 and only the off button shown. Any other value, including
		// 1, turns sound on.
		if (PlayerPrefs.GetInt ("snd") == 0) {
			AudioListener.volume = 0;
			soundonBtn.SetActive(false);
			soundoffBtn.SetActive(true);
		}
		else{
			AudioListener.volume = 1;
			soundonBtn.SetActive(true);
			soundoffBtn.SetActive(false);
		}
		PlayerPrefs.SetInt ("cameraposCount", 2);
		PlayerPrefs.SetInt ("camera", 0);
		PlayerPrefs.SetInt ("comp", 2);
		// A levelClicked of 0 falls back to level 1, so entering the scene with no choice plays
		// the first level.
		if (menupage1.levelClicked == 0) {
			menupage1.levelClicked = 1;
		}
		Debug.Log ("Level No is" + menupage1.levelClicked);
		levelss [menupage1.levelClicked - 1].SetActive (true);

		// Countdown length in seconds per level. For a level outside 1 to 9 no branch matches and
		// timeLeft stays 0.
		if (menupage1.levelClicked == 1) {
			timeLeft = 150;
		} else if (menupage1.levelClicked == 2) {
			timeLeft = 180;
		} else if (menupage1.levelClicked == 3) {
			timeLeft = 200;
		} else if (menupage1.levelClicked == 4) {
			timeLeft = 250;
		} else if (menupage1.levelClicked == 5) {
			timeLeft = 300;
		} else if (menupage1.levelClicked == 6) {
			timeLeft = 400;
		} else if (menupage1.levelClicked == 7) {
			timeLeft = 500;
		} else if (menupage1.levelClicked == 8) {
			timeLeft = 600;
		} else if (menupage1.levelClicked == 9) {
			timeLeft = 700;
		}
		// totalTime keeps the starting length while timeLeft counts down. postStarData compares the
		// two.
		totalTime = timeLeft;
		// Started by name so the string form of StopCoroutine can stop it. Because WaitForSeconds
		// uses scaled time, the countdown halts while timeScale is 0.
		StartCoroutine ("timerCount");
		levels.text = "Level " + menupage1.levelClicked;
	}


	private void resetPlane(){
		// The plane is kinematic while it is repositioned so physics cannot move it. releasePlane
		// releases it after one second of scaled time, so a pause extends this.
		plane.rigidbody.isKinematic = true;
		// Fixed start pose: a set local position with the rotation levelled to zero on all axes.
		plane.transform.localPosition=new Vector3(4271.53F, 71.7f,4269.81f);
		plane.transform.rotation=Quaternion.Euler(0,0,0);
		StartCoroutine("releasePlane");
		
	}
	private IEnumerator releasePlane()
	{
		yield return new WaitForSeconds(1);
		plane.rigidbody.isKinematic = false;
		StopCoroutine("releasePlane");
	}
	
	
	/// <summary>
	/// Same steps as the "reset" case of OnButtonClk, plus clearing "PlaneIs".
	/// </summary>
	public void ResetClicked(){
		
		PlayerPrefs.SetInt ("reset", 1);
		resetPlane();
		Debug.Log ("reset Pressed");
		
		PlayerPrefs.SetInt ("PlaneIs", 0);
	}

	public void PauseBtnClicked(){

		// Mutes only when sound is on, and PlayBtnClicked restores volume under the same check, so
		// a muted player stays muted after resuming.
		if (PlayerPrefs.GetInt ("snd") == 1) {
			AudioListener.volume = 0;
		}
		Debug.Log ("pauseBtn");
		PlayBtn.SetActive (true);
		pauseBtn.SetActive (false);
		
		Time.timeScale = 0;
		
		pauseCollider.SetActive (true);
		
	}

	public void PlayBtnClicked(){
		if (PlayerPrefs.GetInt ("snd") == 1) {
			AudioListener.volume = 1;
		}
		Debug.Log ("PlayBtnClk");
		PlayBtn.SetActive (false);
		pauseBtn.SetActive (true);
		
		Time.timeScale = 1;
		
		pauseCollider.SetActive (false);

	}
	/// <summary>
	/// 0 means Cameras1 renders; 1 means Cameras2 renders with txtInside shown. Each camera click
	/// flips between them.
	/// </summary>
	int activeCamera=0;

	public void CameraBtnClicked(){
		if (activeCamera == 0) {
			Cameras2.enabled=true;
			Cameras1.enabled=false;
			txtInside.SetActive(true);
			activeCamera=1;
		} else if (activeCamera == 1) {
			Cameras2.enabled=false;
			Cameras1.enabled=true;
			txtInside.SetActive(false);
			activeCamera=0;
		}
	}


	public void MainMenuBtnClicked(){
		Reset ();
		Time.timeScale = 1;
		Application.LoadLevel ("mainMenu");
	}

	/// <summary>
	/// Handler for the button shown while muted: turns sound on and stores snd = 1. SoundOnClicked
	/// is the inverse.
	/// </summary>
	public void SoundOffClicked(){
		soundoffBtn.SetActive (false);
		soundonBtn.SetActive (true);
		AudioListener.volume = 1;
		PlayerPrefs.SetInt("snd",1);
		Debug.Log(""+PlayerPrefs.GetInt("snd"));
	}
	
	public void SoundOnClicked(){
		AudioListener.volume = 0;
		soundoffBtn.SetActive (true);
		soundonBtn.SetActive (false);
		PlayerPrefs.SetInt("snd",0);
		Debug.Log(""+PlayerPrefs.GetInt("snd"));
	}

	/// <summary>
	/// levelClicked is static, so the incremented value survives the scene load and picks the
	/// following level.
	/// </summary>
	public void NextBtnClicked(){
		Reset ();
		PlayerPrefs.SetInt ("reload", 1);
		Time.timeScale = 1;
		menupage1.levelClicked++;
		Debug.Log ("level clicked :" + menupage1.levelClicked);
		// Shows the loading panel before loadScene starts the asynchronous load.
		loadingPage.SetActive(true);
		StartCoroutine (loadScene ("loadingPage"));

	}
	
	public void ReloadBtnClicked(){
		Debug.Log ("reload");
		Reset ();
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("reload", 1);
		loadingPage.SetActive(true);
		StartCoroutine (loadScene ("loadingPage"));
	}

	public void MoreButtonClicked(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	/// <summary>
	/// Name-based dispatch. Case strings must match GameObject names exactly. Unlike the public
	/// handlers, pause leaves pauseCollider untouched.
	/// </summary>
	private void OnButtonClk (GameObject obj)
	{
		Debug.Log (" " + obj.name);

		switch (obj.name) {
		case "reset":
		
			PlayerPrefs.SetInt ("reset", 1);
			resetPlane();
			Debug.Log ("reset Pressed");
			break;

		case "PauseBtn":
			if (PlayerPrefs.GetInt ("snd") == 1) {
				AudioListener.volume = 0;
			}
			Debug.Log ("pauseBtn");
			PlayBtn.SetActive (true);
			pauseBtn.SetActive (false);

			Time.timeScale = 0;

			break;
		case "PlayBtn":
			if (PlayerPrefs.GetInt ("snd") == 1) {
				AudioListener.volume = 1;
			}
			Debug.Log ("PlayBtnClk");
			PlayBtn.SetActive (false);
			pauseBtn.SetActive (true);

			Time.timeScale = 1;

			break;
		case "CameraBtn":
			if (activeCamera == 0) {
				Cameras2.enabled=true;
				Cameras1.enabled=false;
				txtInside.SetActive(true);
				activeCamera=1;
			} else if (activeCamera == 1) {
				Cameras2.enabled=false;
				Cameras1.enabled=true;
				txtInside.SetActive(false);
				activeCamera=0;
			}
			break;
		case "mainmenuBtn":
			Reset ();

			Time.timeScale = 1;

			Application.LoadLevel ("mainMenu");
			break;

		case "SoundOff":

			soundoffBtn.SetActive (false);
			soundonBtn.SetActive (true);
			AudioListener.volume = 1;
			PlayerPrefs.SetInt("snd",1);
			Debug.Log(""+PlayerPrefs.GetInt("snd"));
			break;

		case "SoundOn":
			AudioListener.volume = 0;
			soundoffBtn.SetActive (true);
			soundonBtn.SetActive (false);
			PlayerPrefs.SetInt("snd",0);
			Debug.Log(""+PlayerPrefs.GetInt("snd"));
			break;
		// Unlike NextBtnClicked, this loads "loadingPage" synchronously without showing the
		// loading panel. "reload" is set after Reset because Reset clears it.
		case "nextBtn":
			Reset ();
			PlayerPrefs.SetInt ("reload", 1);
			Time.timeScale = 1;
			menupage1.levelClicked++;
			Debug.Log ("level clicked :" + menupage1.levelClicked);
			Application.LoadLevel ("loadingPage");
			break;

		case "reloadBtn":
			Debug.Log ("reload");
			Reset ();
			Time.timeScale = 1;
			PlayerPrefs.SetInt ("reload", 1);
			Application.LoadLevel ("loadingPage");
			break;

		case "MoreGBtn":
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// "starData" holds one rating per level in a '|'-separated string. This rewrites the slot for
	/// the current level and copies every other slot unchanged.
	/// </summary>
	void postStarData(){
		string data = string.Empty;
		// With no saved data all nine slots are null and concatenate as empty. A first save at
		// level 2 rated "3" gives "|3|||||||".
		string[] compData=new string[9];
		
		data = PlayerPrefs.GetString ("starData");
		if (data != string.Empty) {
			compData=data.Split('|');
			
			Debug.Log(""+compData.Length);
		}

		// Rating is 1, 2 or 3 by the remaining third of the time. Example: start 150 gives third 50.
		// Remaining 40 rates "1", 90 rates "2", 120 rates "3". If no branch matches, rating stays
		// empty.
		int third = Mathf.RoundToInt (totalTime / 3);
		string rating = string.Empty;
				if (third >= timeLeft) {
						rating = "1";
				} else if(third * 2 >= timeLeft && third < timeLeft) {
						rating = "2";
				} else if(third * 3 >= timeLeft && third * 2 < timeLeft) {
						rating = "3";
				}
				
				// rating will contain the result

				string result = string.Empty;

				// The loop covers only the saved fields, so if fewer fields exist than
				// levelClicked, no rating is written. Stored "3|2" at level 3 comes back as "3|2".
				for (int i = 0; i < compData.Length; i++) {
						if (i == (menupage1.levelClicked - 1)) {
								result += rating;
						} else {
								result += compData [i];
						}
			
						if (i < compData.Length - 1) {
								result += "|";
						}
				}
				
				Debug.Log ("result" + result);
				PlayerPrefs.SetString ("starData", result);
		
	}

	private bool completed=false;
	void Update ()
	{

		// Music follows the "music" preference every frame until the level completes, crashes or times out.
		if (PlayerPrefs.GetInt ("music") == 0 && !completed) {
			musicBg.GetComponent<AudioSource> ().enabled = false;
		} else if (!completed && !Crash && !TimeOver) {
			musicBg.GetComponent<AudioSource> ().enabled = true;
		}


		// completed ensures the completion path runs only once. Afterwards LevelGen.comp is cleared.
		if (LevelGen.comp&&!completed) {
			completed=true;
			postStarData();
			// Records levelClicked + 1 under "level".
			PlayerPrefs.SetInt ("level", menupage1.levelClicked + 1);
			Debug.Log ("Code worked " + menupage1.levelClicked);
			// The completion sound plays only when "snd" is not 0. Music and engine sound stop in
			// both cases.
			if (PlayerPrefs.GetInt ("snd") == 0) {
				levelComp.GetComponent<AudioSource> ().enabled = false;
				musicBg.GetComponent<AudioSource> ().enabled = false;
				engineSound.GetComponent<AudioSource> ().enabled = false;
			} else {
				levelComp.GetComponent<AudioSource> ().enabled = true;
				musicBg.GetComponent<AudioSource> ().enabled = false;
				engineSound.GetComponent<AudioSource> ().enabled = false;
			}
			// show win screen
			
			GameOverPanel.SetActive(true);
			finishPanel.SetActive(true);
			radarpanel.SetActive(false);
			// The later timeScale 0 also freezes the timerCount wait, so no timeout follows the
			// win screen.
			Reset ();
			LevelGen.comp = false;
			LevelGen.show = false;
			Time.timeScale = 0;
		}
		
		// deathMake sets this flag when a Player-tagged object hits it. Clearing it below builds
		// the lose screen once per crash.
		if (PlayerControlers.dead) {
			Crash=true;
			// show Lose screen
			if (PlayerPrefs.GetInt ("snd") == 0) {
				
				gameOver.GetComponent<AudioSource> ().enabled = false;
				musicBg.GetComponent<AudioSource> ().enabled = false;
				engineSound.GetComponent<AudioSource> ().enabled = false;
			} else {
				
				gameOver.GetComponent<AudioSource> ().enabled = true;
				musicBg.GetComponent<AudioSource> ().enabled = false;
				engineSound.GetComponent<AudioSource> ().enabled = false;
			}
			radarpanel.SetActive(false);
			GameOverPanel.SetActive (true);
			crashPanel.SetActive (true);
			PlayerControlers.dead = false;
			LevelGen.show = false;
			Time.timeScale = 0;
			Reset ();
		}
		
	}

	
	
	/// <summary>
	/// Each run decrements, shows the value, waits one scaled second, then starts a new copy while
	/// time remains. From 150 the first run shows 149. The 150th run shows 0, and one second later
	/// the timeout branch runs.
	/// </summary>
	private IEnumerator timerCount ()
	{
		timeLeft--;
		Timer.text = timeLeft.ToString ();
		yield return new WaitForSeconds (1);

		if (timeLeft > 0) {
			
			StartCoroutine ("timerCount");
		}  else if (!Crash) {
			TimeOver = true;
			if (PlayerPrefs.GetInt ("snd") == 0) {
				
				gameOver.GetComponent<AudioSource> ().enabled = false;
				musicBg.GetComponent<AudioSource> ().enabled = false;
				engineSound.GetComponent<AudioSource> ().enabled = false;
			} else {
				
				gameOver.GetComponent<AudioSource> ().enabled = true;
				musicBg.GetComponent<AudioSource> ().enabled = false;
				engineSound.GetComponent<AudioSource> ().enabled = false;
			}
			GameOverPanel.SetActive (true);
			TimeOutPanel.SetActive (true);
			radarpanel.SetActive(false);
			LevelGen.show = false;
			Reset ();
			Time.timeScale = 0;
			Debug.Log ("timer on");
		}
	}
	
	/// <summary>
	/// Collects garbage, starts the asynchronous load, then clears shared state and timeScale
	/// before yielding until the load finishes.
	/// </summary>
	private IEnumerator loadScene(string loadscene)
	{
		System.GC.Collect ();
		AsyncOperation async = Application.LoadLevelAsync (loadscene);
		Debug.Log ("level clicked :" + menupage1.levelClicked);
		Reset();
		Time.timeScale=1;
		yield return async;
	}
	void OnApplicationPause(bool pause) {
		if(pause) {
			
		}
		else {
			
		}
	}
	
	
	/// <summary>
	/// Static, so it can be called without an instance. It clears per-level PlayerPrefs keys and
	/// the static flags of LevelGen and ChangeColor, and sets "resets" to 1.
	/// </summary>
	public static void Reset (){
		PlayerPrefs.SetInt ("time", 0);
		PlayerPrefs.SetFloat ("values", 0);
		PlayerPrefs.SetInt ("playIt", 0);
		PlayerPrefs.SetInt ("dead", 0);
		PlayerPrefs.SetInt ("camera", 0);
		PlayerPrefs.SetInt ("resets", 1);
		PlayerPrefs.SetInt ("reload", 0);
		PlayerPrefs.SetInt ("anima",0);


		LevelGen.show = false;
		ChangeColor.complete = false;
		ChangeColor.doit = false;

		Debug.Log ("Reset called");
	}



}
