/*
 * Runs the in-game pause, game-over and exit-confirmation menu over GUITexture buttons in allGUI.
 * Index 0 resumes or replays, 1 is the end button, and 2 is the element shown while the yes/no
 * areas from setModalWinYesNo are checked. Update polls the pointer each frame and branches on
 * gamePause, playerOut and modalWindow. Pausing zeroes Time.timeScale and audio and broadcasts to
 * the hierarchy, and unpausing restores them. fcDeathPlayerMenu fades to black and opens the menu
 * three seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ingameMenu : MonoBehaviour
{
	//array for button
	public GUITexture[] allGUI;


	public Vector3 inputPosition;	
	public bool inputDown;	
	public GUITexture pauseButtonGUItextrure;
	public bool gamePause;
	public bool paused;

	public float screenDPI;
	public int screenWidth;
	public int screenHeight;
	public int levelToLoad;
	public int platformType;

	public bool modalWindow;

	public Texture fadeWhite;
	public Texture fadeBlack;
	
	public GUITexture fadeGUI;
	public GUITexture menuFadeTexture;

	/// <summary>
	/// Awake sets this to the latest instance; with several instances the last Awake wins.
	/// </summary>
	public static ingameMenu im;

	public bool playerOut=false;


	public Rect rectYES;
	public Rect rectNO;

	public int mute=0;
	public float volume=1;

	public int languageIndex =0;
	public string languageSwitch;
	public string pathTexture= "";

	

	public void Awake ()
	{
		im = this;
		// NeverSleep keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Use this for initialization
	public void Start ()
	{
		// Other objects get disableGUI false now, and BlackOut sends true once the fade-in ends.
		transform.root.BroadcastMessage("disableGUI",false);
		fcDisableAllGUI ();
		fcUnPauseGame ();
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		screenDPI = Screen.dpi;

		Rect inset = menuFadeTexture.pixelInset;
		inset.width = screenWidth;
		inset.height = screenHeight;
		menuFadeTexture.pixelInset = inset;

		StartCoroutine (BlackOut ());

		fcLoadAudioSettings ();
	}

	public void fcHideCursor ()
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
		}

	public void fcShowCursor ()
	{
		Screen.lockCursor = false;
		Screen.showCursor = true;
		}

	// Update is called once per frame
	public void Update ()
	{


		inputPosition = Input.mousePosition;
		// True only on the frame Fire1 is released, so one click acts once.
		inputDown = Input.GetButtonUp ("Fire1");
				
				//modal window
		if (modalWindow) {
			//confirm exit game
			if (rectYES.Contains (inputPosition) && inputDown) {
				levelToLoad = 2; // to splash
					
				//this is to disable main menu on screento show animation
				PlayerPrefs.SetInt("DatafromMenuLoadFirst",0);
				// loadingScreen reads levelToLoadData and loads that index, so confirming exit
				// goes to level 1.
				PlayerPrefs.SetInt ("levelToLoadData", 1);
				Application.LoadLevel ("loadingScreen");	
				}																			
				//confirm - no exit
				if (rectNO.Contains (inputPosition) && inputDown) {
					modalWindow = false;
					// Declining hides the dialog and brings back the resume and end buttons;
					// clearing modalWindow re-enables pause input.
					fcDeActiveGUI (2);
					fcActiveGUI (0);
					fcActiveGUI (1);
				}
		}

		// The button object is deactivated in fcDeathPlayerMenu, so after death this toggle no
		// longer responds.
		if (pauseButtonGUItextrure.HitTest (inputPosition) && inputDown	
				&& pauseButtonGUItextrure.gameObject.activeInHierarchy		
					&& !modalWindow
				) 
			{
				if (gamePause == false)
					fcPauseGame ();
				else
					fcUnPauseGame ();
			}
					
			
		//if paused
		if (gamePause) {
			//game not over - player alive				
			//play
			if (playerOut==false && allGUI [0].HitTest (inputPosition) && inputDown && allGUI [0].gameObject.activeInHierarchy	
					&& !modalWindow) {
					
				fcUnPauseGame ();
				// Clearing the flag stops the end-button check below from also taking this click
				// in the same frame.
				inputDown = false;
			}			
						
						

			// end
			if (allGUI [1].HitTest (inputPosition) && inputDown && allGUI [1].gameObject.activeInHierarchy		
					&& !modalWindow) {
				fcDisableAllGUI ();
				fcActiveGUI (2);
				modalWindow = true; //blokuje pauzovaci GUI
			}



		}
		//play again if game over
		if (playerOut && allGUI [0].HitTest (inputPosition) && inputDown && allGUI [0].gameObject.activeInHierarchy	
				&& !modalWindow) {
			// Replay reloads the current level through the loading scene.
			levelToLoad = Application.loadedLevel;
			PlayerPrefs.SetInt ("levelToLoadData", levelToLoad);
			Application.LoadLevel ("loadingScreen");
		}


		// Escape is ignored after death so the death menu cannot be dismissed, and while the exit
		// dialog is open, as the pause button is.
		if (playerOut == false && !modalWindow && Input.GetButtonDown ("Escape")) {
			if (gamePause == false)
				fcPauseGame ();			
			else
				fcUnPauseGame ();
		}



	}

		
	public void fcPauseGame ()
	{

		// After death, button 0 gets the load-game image for the current languageSwitch.
		if (playerOut) {
			
			
			pathTexture= "textMenu/" + languageSwitch +"/"+"loadGame"+"_"+languageSwitch;
			allGUI [0].texture = (Texture)Resources.Load (pathTexture);
			
			
		}
		
		
		gamePause = true;
		
		menuFadeTexture.gameObject.SetActive (true);
		Color color = new Color (0, 0, 0, 0.3f);
		menuFadeTexture.color = color;
		
		// With timeScale 0, Time.deltaTime is 0 and WaitForSeconds stalls, so fades and timed
		// coroutines freeze until unpause.
		Time.timeScale = 0;
		fcActiveGUI (0);
		fcActiveGUI (1);
	
		fcShowCursor ();
		
		//stop sound
		AudioListener.volume = 0;

		transform.root.BroadcastMessage("fcStopMovingCamera",true);
		

	}

	public void fcUnPauseGame ()
	{
		Color color = new Color (0, 0, 0, 0);
		menuFadeTexture.color = color;
		
		menuFadeTexture.gameObject.SetActive (false);
		
		gamePause = false;
		Time.timeScale = 1;
		fcDisableAllGUI ();
		fcHideCursor ();
		
		// The stored volume is restored, then mute overrides it with 0.
		AudioListener.volume = volume;
		if (mute == 1)
			AudioListener.volume = 0;

		transform.root.BroadcastMessage("fcStopMovingCamera",false);
		
	}
	
	//disable all button
	public void fcDisableAllGUI ()
	{
		for (int i = 0; i < allGUI.Length; i++) {
			// Only the component is disabled; the game object stays active, so the
			// activeInHierarchy checks in Update still pass.
			allGUI [i].guiTexture.enabled = false;
				}
	}
		
	//enable GUI
	public void fcActiveGUI (int _index)
	{
		// _index must be within allGUI, or this throws IndexOutOfRangeException.
		allGUI [_index].guiTexture.enabled = true;
	}
	public void fcDeActiveGUI (int _index)
	{
		allGUI [_index].guiTexture.enabled = false;
	}
		
	

	

	public IEnumerator fcDeathPlayerMenu ()
	{
		
		// The fade runs alongside; at 0.2 per second, alpha is about 0.6 when the pause three
		// seconds later freezes it.
		StartCoroutine (fcFadeToBlack ());
		pauseButtonGUItextrure.gameObject.SetActive (false);
		
		playerOut = true;
		
		languageSwitch = selectLanguage.fcGetLanguage();
		
		
		pathTexture= "textMenu/" + languageSwitch +"/"+"loadGame"+"_"+languageSwitch;
		allGUI [0].texture = (Texture)Resources.Load (pathTexture);
		
		
		yield return new WaitForSeconds (3);
		fcPauseGame ();
		
		
		
		
	}

	
	public IEnumerator fcFadeToBlack ()
	{
		fadeGUI.gameObject.SetActive (true);

		Rect inset = fadeGUI.pixelInset;
		inset.width = screenWidth;
		inset.height = screenHeight;
		fadeGUI.pixelInset = inset;
		
		yield return null;
		Color color = new Color (0, 0, 0, 0);
	
		while (color.a < 1) {
			// At 0.2 per second alpha reaches 1 after about 5 seconds, and the loop ends once it
			// is at least 1.
			color.a += Time.deltaTime * 0.2f;
	
			
			
			fadeGUI.color = color;
			yield return null;
		}
		
	}
	
	public IEnumerator fcFadeToBlackEndGame ()
	{
		fadeGUI.gameObject.SetActive (true);

		Rect inset = fadeGUI.pixelInset;
		inset.width = screenWidth;
		inset.height = screenHeight;
		fadeGUI.pixelInset = inset;
		
		yield return null;
		
		Color color = new Color (0, 0, 0, 0);
		
		
		while (color.a < 1) {
			// At 0.1 per second this fade takes about 10 seconds.
			color.a += Time.deltaTime * 0.1f;
			
			
			fadeGUI.color = color;
			yield return null;
		}
		
		
	}
	
	public IEnumerator BlackOut ()
	{
		
	
		Rect inset = fadeGUI.pixelInset;
		inset.width = screenWidth;
		inset.height = screenHeight;
		fadeGUI.pixelInset = inset;
			
		// Starts fully black, holds one second, then clears at 0.25 per second over about 4
		// seconds.
		fadeGUI.color = new Color (0, 0, 0, 1f);
		yield return null;
		
		yield return new WaitForSeconds (1);
		
		Color color = new Color (0, 0, 0, 1f);
		
		
		while (color.a >0) {
			color.a -= Time.deltaTime * 0.25f;
			
			
			fadeGUI.color = color;
			yield return null;
		}
		
		yield return new WaitForSeconds (1);
		
		transform.root.BroadcastMessage("disableGUI",true);
		
		fadeGUI.gameObject.SetActive (false);
		
	}

	/// <summary>
	/// Both rects are tested against Input.mousePosition, so they must be screen pixels with the
	/// origin at bottom-left.
	/// </summary>
	public void setModalWinYesNo (Rect _rectYES, Rect _rectNO)
	{
			rectYES = _rectYES;
			rectNO = _rectNO;
	}
	
	public void fcLoadAudioSettings ()
	{
		// With nothing stored, audio is unmuted at full volume.
		mute = PlayerPrefs.GetInt ("MuteData", 0);
		volume = PlayerPrefs.GetFloat ("VolumeData", 1);
		
		
		AudioListener.volume = volume;
		
		//if not muted
		if (mute == 0)
			AudioListener.volume = volume;
		else
			AudioListener.volume = 0;
		
	}
}
