using UnityEngine;

public class TimedScript : MonoBehaviour {

	public string SceneName;
	public int SplashTime = 5;
	// Use this for initialization
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// A "level" of 0 marks first launch. It seeds level 1 and turns sound, music and vibration
		// on.
		if (PlayerPrefs.GetInt("level") == 0) {
			PlayerPrefs.SetInt ("level",1);
			PlayerPrefs.SetInt ("snd",1);
			PlayerPrefs.SetInt ("music",1);
			PlayerPrefs.SetInt ("vib",1);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Time.time counts from app start, not from this scene. LoadLevel is called every frame
		// until the switch.
		if(Time.time >SplashTime)
			Application.LoadLevel(SceneName);
	}
}
