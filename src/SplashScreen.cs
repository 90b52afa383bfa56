/*
 * Shows a logo through the immediate-mode GUI. It fades the logo in, holds it, then fades it out,
 * and loads levelToLoad at one of two points chosen by splashType. Update moves alpha by fadeSpeed
 * per second according to status. OnGUI draws the logo with the clamped alpha and makes the state
 * changes when alpha rises above 1 or drops below 0. In LoadNextLevelThenFadeOut mode the
 * component and the main camera survive the load so the fade-out plays over the new scene. After
 * that fade-out both are destroyed.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{

	public int guiDepth;
	public string levelToLoad = string.Empty;
	public float fadeSpeed = 0.3f;
	public float waitTime = 0.5f;
	public Texture2D splashLogo;
	public bool waitForInput;
	public bool startAutomatically = true;
	
	public enum SplashType
	{
		LoadNextLevelThenFadeOut, 
		FadeOutThenLoadNextLevel
	}
	
	public enum LogoPositioning
	{
		Centered, 
		Stretched
	}
	
	public SplashType splashType;
	public LogoPositioning logoPositioning;
	private float timeFadingInFinished;
	/// <summary>
	/// Paused is left only through StartSplash.
	/// </summary>
	private SplashScreen.FadeStatus status = SplashScreen.FadeStatus.FadeIn;
	private float alpha;
	private Rect splashLogoPos = new Rect ();
	private Camera oldCam;
	private GameObject oldCamGO;
	private bool loadingNextLevel;
	private enum FadeStatus
	{
		Paused, 
		FadeIn, 
		FadeWaiting, 
		FadeOut
	}
	
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Load the correct splash screen for current device
		if (Screen.width <= 320) {
			splashLogo = (Texture2D)Resources.Load ("next320", typeof(Texture2D));

		}else  if (Screen.width > 320 && Screen.width <= 480) {
			
			splashLogo = (Texture2D)Resources.Load ("next320", typeof(Texture2D));
			
		} else if (Screen.width > 480 && Screen.width <= 800) {
			splashLogo = (Texture2D)Resources.Load ("next480", typeof(Texture2D));
			
		}  else if (Screen.width > 800 && Screen.width <= 1280) {
			splashLogo = (Texture2D)Resources.Load ("next800", typeof(Texture2D));
			
		} else if (Screen.width > 1280 && Screen.width <= 1910) {
			splashLogo = (Texture2D)Resources.Load ("next1280", typeof(Texture2D));
			
		}else if (Screen.width > 1910 && Screen.width <= 2048) {
			splashLogo = (Texture2D)Resources.Load ("next1920", typeof(Texture2D));
			
		}else {
			splashLogo = (Texture2D)Resources.Load ("next2048", typeof(Texture2D));
			
		} 

		if (startAutomatically) {
			status = SplashScreen.FadeStatus.FadeIn;
		} else {
			status = SplashScreen.FadeStatus.Paused;
		}
		oldCam = Camera.main;
		oldCamGO = Camera.main.gameObject;
		
		// Centered keeps the texture's own size. An 800x480 screen with a 400x200 logo gives x
		// 200, y 140.
		if (logoPositioning == LogoPositioning.Centered) {
			splashLogoPos.x = Screen.width * 0.5f - splashLogo.width * 0.5f;
			splashLogoPos.y = Screen.height * 0.5f - splashLogo.height * 0.5f;
			splashLogoPos.width = splashLogo.width;
			splashLogoPos.height = splashLogo.height;
		} else {
			splashLogoPos.x = 0;
			splashLogoPos.y = 0;
			splashLogoPos.width = Screen.width;
			splashLogoPos.height = Screen.height;
		}
		
		if (splashType == SplashScreen.SplashType.LoadNextLevelThenFadeOut) {
			DontDestroyOnLoad (this);
			DontDestroyOnLoad (Camera.main);
		}
		
		// Only a warning; OnGUI still checks the same values before loading.
		if (Application.levelCount <= 1 || levelToLoad == string.Empty) {
			Debug.LogWarning ("Invalid levelToLoad value.");
		}
	}
	
	void Update ()
	{
		switch (status) {
		case SplashScreen.FadeStatus.FadeIn:
			alpha += fadeSpeed * Time.deltaTime;
			break;
		
		case SplashScreen.FadeStatus.FadeWaiting:
			// Leaves the hold either waitTime seconds after the fade-in finished or on any key,
			// depending on waitForInput.
			if ((!waitForInput && Time.time >= timeFadingInFinished + waitTime)
			    || (waitForInput && Input.anyKey)) {
				status = SplashScreen.FadeStatus.FadeOut;
			}
			break;
		
		case SplashScreen.FadeStatus.FadeOut:
			alpha += -fadeSpeed * Time.deltaTime;
			break;
		}
	}
	
	void OnGUI ()
	{
		GUI.depth = guiDepth;
		
		if (splashLogo != null) {
			GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01 (alpha));
			GUI.DrawTexture (splashLogoPos, splashLogo);
			
			// Alpha passes 1 only during FadeIn. With fadeSpeed 0.3 that takes about 3.3 seconds.
			if (alpha > 1) {
				status = SplashScreen.FadeStatus.FadeWaiting;
				timeFadingInFinished = Time.time;
				alpha = 1f;
				
				if (splashType == SplashScreen.SplashType.LoadNextLevelThenFadeOut) {
					// The lowest depth makes the surviving camera render first, so cameras in the
					// loaded scene draw over it.
					oldCam.depth = -1000;
					loadingNextLevel = true;
					if (Application.levelCount >= 1 && levelToLoad != string.Empty) {
						Application.LoadLevel (levelToLoad);
					}
				}
			}
			
			// Alpha drops below 0 only during FadeOut.
			if (alpha < 0) {
				if (splashType == SplashScreen.SplashType.FadeOutThenLoadNextLevel) {
					if (Application.levelCount >= 1 && levelToLoad != string.Empty) {
						Application.LoadLevel (levelToLoad);
					}
				} else {
					Destroy (oldCamGO);
					Destroy (this);
				}
			}
		}
	}
	
	void OnLevelWasLoaded (int lvlIdx)
	{
		// Removes the old camera's listener and GUI layer so they don't duplicate those of the new
		// scene's camera.
		if (loadingNextLevel) {
			// We're bringing the new stuff
			Destroy (oldCam.GetComponent (typeof(AudioListener)));
			Destroy (oldCam.GetComponent (typeof(GUILayer)));
		}
	}
	
	void OnDrawGizmos ()
	{
		Gizmos.color = new Color (1, 0, 0, 0.5f);
		Gizmos.DrawCube (transform.position, new Vector3(1, 1, 1));
	}
	/*
	*  Calls to trigger the beginning of fade in effect
	*/
	
	public void StartSplash ()
	{
		// Restarts the fade-in from the current alpha.
		status =  SplashScreen.FadeStatus.FadeIn;
	}
}
