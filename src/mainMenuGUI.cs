/*
 * Runs a main menu built from GUITexture elements and persists its settings in PlayerPrefs. Each
 * frame, Update reads the mouse position and the Fire1 release, hit-tests entries of allGUI, and
 * moves stateMenu to a new screen by hiding every element and re-enabling that screen's indices.
 * OnGUI draws the immediate-mode video-quality sub-screens only while stateMenu selects one of
 * them, plus a slider panel while optionsON is true. Awake loads quality, audio and save-point
 * data into fields and applies them to QualitySettings, and backing out of Options or Load Game
 * writes them back. Scene changes go through the "loadingScreen" scene, with the target level
 * written first under "levelToLoadData".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// Menu controller: fields mirror PlayerPrefs keys, Update handles GUITexture clicks, and OnGUI
/// handles the quality screens.
/// </summary>
[System.Serializable]
public class mainMenuGUI : MonoBehaviour {
	
	/// <summary>
	/// Set to this instance in Awake so other scripts can reach the menu without a lookup; if
	/// several instances wake, the last one wins.
	/// </summary>
	[NonSerialized]
	public static mainMenuGUI mmg;

	/// <summary>
	/// Addressed only by fixed indices, so the Inspector order must match: 0 play, 1 continue, 2
	/// new game, 3 load game, 4 options, 5 credits, 6 exit, 7 back, 8 and 9 the new-game and quit
	/// dialogs, 10-13 available save points, 14-17 their unavailable versions, 18 credits, 19-22
	/// language/audio/video/controls, 23-24 language choices, 25-30 audio, 31 difficulty, 32-35
	/// difficulty screen, 36-39 controls screen.
	/// </summary>
	public GUITexture[] allGUI;
	/// <summary>
	/// Element 0 is the credits text; only the Credits screen shows it, and fcDisableAllGUI hides
	/// it.
	/// </summary>
	public GUIText[] allGUITexts;
	/// <summary>
	/// Current screen; Update's back-button chain and every OnGUI block branch on it.
	/// </summary>
	public guiMenu stateMenu = guiMenu.mainMenu;

	/// <summary>
	/// Refreshed at the top of each Update from Input.mousePosition, so rectYES and rectNO must use
	/// the same bottom-left pixel coordinates.
	/// </summary>
	public Vector3 inputPosition;
	/// <summary>
	/// True only on the frame Fire1 is released, so buttons act on release; some handlers clear it
	/// so that no later check in the same Update reuses the click.
	/// </summary>
	public bool inputDown;

    public int platformType=0;
	/// <summary>
	/// While true, every button hit test fails its modalWindow check and only the rectYES/rectNO
	/// tests can act.
	/// </summary>
	public bool modalWindow = false;

	/// <summary>
	/// Yes/No hit areas of the dialog, stored by setModalWinYesNo and compared against the mouse
	/// position.
	/// </summary>
	public Rect rectYES;
	public Rect rectNO;
//save points var
	public int loadSavePoint1;
	public int loadSavePoint2;
	public int loadSavePoint3;
	public int loadSavePoint4;
    /// <summary>
    /// Persisted as "gameFinishedData"; a new game resets it to 0.
    /// </summary>
    public int finishedGame = 0;
//end
	public GUISkin guiSkin;
	/// <summary>
	/// Filled from SystemInfo.supportsShadows in Start.
	/// </summary>
	public bool shadows;
	/// <summary>
	/// Screen.dpi reports 0 when unknown; fcGUIResolution then uses 130.
	/// </summary>
	public float screenDPI=0;
	public int screenWidth;
	public int screenHeight;
	public int levelToLoad;
//quality 
    public int pixelLightCount = 0;
    /// <summary>
    /// Goes straight to QualitySettings.masterTextureLimit, where 0 is full resolution and 3 the
    /// smallest, so the Textures screen shows 3 as low and 0 as very high.
    /// </summary>
    public int textureQuality = 3;
    public int anisotropicFiltering = 0;
    /// <summary>
    /// Sample count; the AA screen steps it by 2 between 0 and 4, while the slider panel allows 0
    /// to 8.
    /// </summary>
    public int antiAliasing = 0;
    /// <summary>
    /// Shadow type 0-2 as labelled in the slider panel; the Shadows screen edits it, and
    /// fcSetQualitySetting does not apply it.
    /// </summary>
    public int lightTypeShadow = 0;
    /// <summary>
    /// 0-2; fcSetQualitySetting also uses it to pick quality level 0, 1 or 2.
    /// </summary>
    public int shadowResolution;
    public int softParticles = 0;
    public int shadowProjection = 2;
    public int shadowCascades;
    /// <summary>
    /// Saved with an int cast, so the fraction is dropped: 37.6 is stored as 37.
    /// </summary>
    public float shadowDistance = 20;
    public int blendWeights = 2;
    public int vSyncCount = 0;
    /// <summary>
    /// Edited and persisted here but not applied in this file.
    /// </summary>
    public int cameraDrawDistance = 20;
    public int renderingPath = 0;
    public int hdr = 0;
    public int bloom = 0;
    /// <summary>
    /// The Lighting screen overwrites this on every draw: 0 when pixelLightCount is 0, otherwise 1.
    /// </summary>
    public int disableNormalMaps = 0;
    public int languageIndex = 0;
    public int PCshader = 0;
    public int fog;
    /// <summary>
    /// Shows the slider panel in OnGUI; going back from the Video screen clears it.
    /// </summary>
    public bool optionsON = false;
    /// <summary>
    /// While true, Update does nothing, so no menu button responds.
    /// </summary>
    public bool isPirated = false;
    public int cameraBlur = 0;
//audio
    public int mute = 0;
    /// <summary>
    /// Listener volume from 0 to 1, changed in 0.1 steps on the Audio screen and saved as
    /// "VolumeData".
    /// </summary>
    public float volume = 1.0f;
    /// <summary>
    /// 0-2, moved one step at a time on the difficulty screen.
    /// </summary>
    public int difficulty;
    /// <summary>
    /// Moved in 0.1 steps on the Controls screen; fcLoadQualitySetting defaults it to 0.3.
    /// </summary>
    public float sensitivity = 0.5f;
// GUI
	public int buttonWidth;
	public int buttonHeight;
	public int buttonPositionX;
	public int buttonPosotionY;
	public string pathTexture;
	/// <summary>
	/// Language code from selectLanguage.fcGetLanguage, used as both folder and file suffix when
	/// loading localized textures.
	/// </summary>
	public string languageSwitch;
	/// <summary>
	/// Filled by fcLoadVideoGUITextures when the Video screen opens; OnGUI draws them only in Video
	/// states.
	/// </summary>
	public Texture shadowsOT;
	public Texture effectsOT;
	public Texture lightingOT;
	public Texture texturesOT;
	public Texture selectLeftOT;
	public Texture selectRightOT;
	public Texture markOffOT;
	public Texture markOnOT;
	/// <summary>
	/// Shared level images; each selector re-picks its current bar from them on every draw.
	/// </summary>
	public Texture lowBar;
	public Texture mediumBar;
	public Texture highBar;
	public Texture veryHighBar;
	public Texture shadowQualityOT;
	public Texture shadowResolutionOT;
	public Texture shadowQualityBar;
	public Texture shadowResolutionBar;
	public Texture lightingQualityOT;
	public Texture lightingQualityBar;
	public Texture texturesQualityOT;
	public Texture texturesQualityBar;
	public Texture blurOT;
	public Texture bloomOT;
	public Texture HDROT;
	public Texture fogOT;
	public Texture blurBar;
	public Texture bloomBar;
	public Texture HDRBar;
	public Texture fogBar;
    public Texture aaOT;
	public Texture aa0;
	public Texture aa2;
	public Texture aa4;
	public Texture aa8;
	public Texture aaBar;
	
	/// <summary>
	/// Enabled only while the Credits screen is showing.
	/// </summary>
	public BoxCollider colliderWeb;
	public bool showFullgame = false;
	public string fullGameUrl;
	/// <summary>
	/// Read and written under "DataBestTime".
	/// </summary>
	public float bestTime;

	/// <summary>
	/// mmg is set first so it exists before any other script's Start.
	/// </summary>
	public virtual void Awake ()
	{
		mmg = this;
		// The coroutine body runs synchronously up to its yield, so every field is read from
		// PlayerPrefs before fcLoadSaveGames and before Start.
		StartCoroutine(fcLoadQualitySetting());
		fcLoadSaveGames();
		// Stops the screen from dimming while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Reset on every menu load; a save-point button sets it to 1 just before leaving for the
		// loading screen.
		PlayerPrefs.SetInt("DatafromMenuLoadFirst",0);
	}

	/// <summary>
	/// Computes button sizes before the first OnGUI draw and opens on the main menu, or on Credits
	/// when requested.
	/// </summary>
	public virtual void Start ()
	{
		colliderWeb.enabled = false;
		fcmainMenuGUI();
		fcGUIResolution();
		shadows = SystemInfo.supportsShadows;
		



		Screen.lockCursor = false;
		Screen.showCursor = true;

		// A stored 1 opens Credits directly, using the same elements as the Credits button; it is
		// cleared first so the next menu load shows the main menu.
		int showCredits = PlayerPrefs.GetInt("ShowMenuCreditsData",0);
		if(showCredits ==1)
		{
			PlayerPrefs.SetInt("ShowMenuCreditsData",0);
			stateMenu = guiMenu.Credits;
			fcDisableAllGUI();
			fcActiveGUI(18);
			fcActiveGUI(7);
			allGUITexts[0].gameObject.SetActive(true);
			transform.BroadcastMessage("fcSetCreditsLanguage");
			colliderWeb.enabled = true;
		}



	}
	/// <summary>
	/// Each click handler below is an independent if, so one frame can run several of them; the
	/// activeInHierarchy and modalWindow checks keep a click limited to the screen being shown.
	/// </summary>
	public virtual void Update ()
	{

		// The whole body, input reading included, is skipped while isPirated is true.
		if(isPirated==false)
		{
			// Reading the button-up edge means a held button triggers once, on release.
			inputPosition = Input.mousePosition;
			inputDown = Input.GetButtonUp("Fire1");
			

        // Back button: the target depends on the current screen. Because these are plain ifs in
        // sequence, the order matters: a quality sub-screen such as ShadowsQ becomes Video only
        // after the Video check has run, so one click goes back one level instead of two. Likewise
        // Load Game becomes playScreen after the playScreen check.
        if(allGUI[7].HitTest(inputPosition)&&inputDown==true&&modalWindow ==  false) // back button
        {
			//update sound
			if(stateMenu != guiMenu.mainMenu)
				fcPlayMenuClickSound();
			//end
        	if(stateMenu ==  guiMenu.playScreen)
        	{
        		fcmainMenuGUI();
        	}
        	if(stateMenu ==  guiMenu.Options)
        	{
				// Options writes settings back: the coroutine applies them to QualitySettings and
				// then saves them to PlayerPrefs.
				StartCoroutine(fcSaveQualitySettings());
        		fcmainMenuGUI();
        	}
        	if(stateMenu ==  guiMenu.loadLevels) 
        	{ 
				// fcPlayScreen sets playScreen before its first yield, so the state has changed by
				// the time the calls below return.
				StartCoroutine(fcSaveQualitySettings());
				StartCoroutine(fcPlayScreen()); 
			}

			// Leaving Credits also hides the text and turns the web collider off, matching what
			// opening Credits enabled.
			if(stateMenu ==  guiMenu.Credits) 
			{ 
				allGUITexts[0].gameObject.SetActive(false); 
				fcmainMenuGUI();
				colliderWeb.enabled = false;
			}

			// fcOptionsScreen sets Options only after a frame, so stateMenu stays Language, Audio
			// and so on until then.
			if(stateMenu ==  guiMenu.Language) StartCoroutine(fcOptionsScreen()); 

			if(stateMenu ==  guiMenu.Audio) StartCoroutine(fcOptionsScreen()); 

			if(stateMenu ==  guiMenu.Video) 
			{
				 // Leaving Video also hides the slider panel.
				 StartCoroutine(fcOptionsScreen()); 
				optionsON = false;
			}

			if(stateMenu ==  guiMenu.Controls) StartCoroutine(fcOptionsScreen()); 

			if(stateMenu ==  guiMenu.difficultyEnum) 
			{
				StartCoroutine(fcOptionsScreen()); 			
			}

			// The quality sub-screens are OnGUI-only, so going back just switches the state; OnGUI
			// then redraws the Video buttons.
			if(stateMenu ==  guiMenu.ShadowsQ) stateMenu = guiMenu.Video; 

			if(stateMenu ==  guiMenu.LightingQ) stateMenu = guiMenu.Video; 

			if(stateMenu ==  guiMenu.EffectsQ) stateMenu = guiMenu.Video; 

			if(stateMenu ==  guiMenu.TexturesQ) stateMenu = guiMenu.Video; 

			if(stateMenu ==  guiMenu.AAQ) stateMenu = guiMenu.Video; 



        }
		// Dialog handling runs whatever the back button did, and only acts on Yes/No inside the
		// rects.
		if(modalWindow == true)
		{
			if(stateMenu == guiMenu.modalNewGame)
			{
				if(rectYES.Contains(inputPosition)&&inputDown == true)
				{
						// Yes wipes PlayerPrefs and leaves the scene through fcPlayNewGame.
						fcPlayNewGame();
						fcPlayMenuClickSound();
				}
				if(rectNO.Contains(inputPosition)&&inputDown == true)
				{
					// No returns to the play screen and closes the dialog so normal buttons work
					// again.
					StartCoroutine(fcPlayScreen());
					modalWindow=false;
					fcPlayMenuClickSound();
				}			
			}
			// The quit dialog is shown over the main menu without hiding it; modalWindow blocks
			// those buttons meanwhile.
			if(stateMenu == guiMenu.modalQuitGame)
			{
				
				if(rectNO.Contains(inputPosition)&&inputDown == true)
				{
					// No rebuilds the main menu from scratch after closing.
					fcDisableAllGUI();
					fcmainMenuGUI();
					modalWindow=false;
					fcPlayMenuClickSound();
				}
				if(rectYES.Contains(inputPosition)&&inputDown == true)
				{
					fcPlayMenuClickSound();
                    Application.Quit();
				}
			}
		}
        // Play shows continue, new game, load game and back; the coroutine hides everything now
        // and shows them one frame later.
        if(allGUI[0].HitTest(inputPosition)&&inputDown==true&&allGUI[0].gameObject.activeInHierarchy==true&&modalWindow ==  false) // Play button
        {
			StartCoroutine(fcPlayScreen());
			inputDown=false;
			fcPlayMenuClickSound();
				
        }
		// Options: back is enabled now and the options entries a frame later.
		if(allGUI[4].HitTest(inputPosition)&&inputDown==true&&allGUI[4].gameObject.activeInHierarchy==true&&modalWindow ==  false) // Options button
        {
			fcDisableAllGUI();
			fcPlayMenuClickSound();
			fcActiveGUI(7);
			stateMenu = guiMenu.Options;
			StartCoroutine(fcOptionsScreen());
        }
        // Opens the yes/no dialog (entry 8); with modalWindow set, only the rect checks respond
        // until it closes.
        if(allGUI[2].HitTest(inputPosition)&&inputDown==true&&allGUI[2].gameObject.activeInHierarchy==true&&modalWindow ==  false)// New Game
        {
			fcPlayMenuClickSound();
			fcDisableAllGUI();
			stateMenu = guiMenu.modalNewGame;
			fcActiveGUI(8);
			modalWindow=true;
        }
        // Continue loads the level index stored under "DataActualSceneIndex", falling back to 2
        // when the key was never written, and flags the load as a continue.
        if(allGUI[1].HitTest(inputPosition)&&inputDown==true&&allGUI[1].gameObject.activeInHierarchy==true&&modalWindow ==  false)//continue
        {
			fcPlayMenuClickSound();
			levelToLoad = PlayerPrefs.GetInt("DataActualSceneIndex",2);
			PlayerPrefs.SetInt("continuePlayData",1);
			PlayerPrefs.SetInt("levelToLoadData",levelToLoad);
	        Application.LoadLevel("loadingScreen");
        }
        // Load Game shows, for each of the four points, the selectable entry if its flag is 1 or
        // the unavailable one otherwise. With only point 1 saved, this enables 10, 15, 16 and 17,
        // plus back.
        if(allGUI[3].HitTest(inputPosition)&&inputDown==true&&allGUI[3].gameObject.activeInHierarchy==true&&modalWindow ==  false) // Load Game
        {
			inputDown=false;
			stateMenu = guiMenu.loadLevels;
			fcDisableAllGUI();
			fcPlayMenuClickSound();
				if(loadSavePoint1 ==1)
					fcActiveGUI(10);
				else	
					fcActiveGUI(14);

				if(loadSavePoint2 == 1)
					fcActiveGUI(11);
				else
					fcActiveGUI(15);

				if(loadSavePoint3 == 1)
					fcActiveGUI(12);
				else
					fcActiveGUI(16);

				if(loadSavePoint4 == 1)
					fcActiveGUI(13);
				else
					fcActiveGUI(17);
			fcActiveGUI(7);
        }
        // Exit: the main menu stays visible under dialog 9; only the rect checks react while
        // modalWindow is true.
        if(allGUI[6].HitTest(inputPosition)&&inputDown==true&&allGUI[6].gameObject.activeInHierarchy==true&&modalWindow ==  false)//Exit
        {
			stateMenu = guiMenu.modalQuitGame;
			fcActiveGUI(9);
			modalWindow=true;
			fcPlayMenuClickSound();
        }
        // Save points 1-4 each write the same flags with a fixed level (3, 5, 7 and 9 in order)
        // and go through the loading scene. They can only fire while their available entry (10-13)
        // is active.
        if(allGUI[10].HitTest(inputPosition)&&inputDown==true&&allGUI[10].gameObject.activeInHierarchy==true&&modalWindow ==  false) // Load save point 1
        {
			fcPlayMenuClickSound();
			PlayerPrefs.SetInt("continuePlayData",0);
			PlayerPrefs.SetInt("DatafromMenuLoadFirst",1);
			PlayerPrefs.SetInt("levelToLoadData",3);
			PlayerPrefs.SetInt("DataSavePositionPointPlayer",1);
        	Application.LoadLevel("loadingScreen");
        }
        if(allGUI[11].HitTest(inputPosition)&&inputDown==true&&allGUI[11].gameObject.activeInHierarchy==true&&modalWindow ==  false)  // Load save point 2
        {
			PlayerPrefs.SetInt("continuePlayData",0);
			fcPlayMenuClickSound();
			PlayerPrefs.SetInt("DatafromMenuLoadFirst",1);
			PlayerPrefs.SetInt("levelToLoadData",5);
			PlayerPrefs.SetInt("DataSavePositionPointPlayer",1);
			Application.LoadLevel("loadingScreen");
        }
        if(allGUI[12].HitTest(inputPosition)&&inputDown==true&&allGUI[12].gameObject.activeInHierarchy==true&&modalWindow ==  false)  // Load save point 3
        {
			PlayerPrefs.SetInt("continuePlayData",0);
			fcPlayMenuClickSound();
			PlayerPrefs.SetInt("DatafromMenuLoadFirst",1);
			PlayerPrefs.SetInt("levelToLoadData",7);
			PlayerPrefs.SetInt("DataSavePositionPointPlayer",1);
			Application.LoadLevel("loadingScreen");
        }
        if(allGUI[13].HitTest(inputPosition)&&inputDown==true&&allGUI[13].gameObject.activeInHierarchy==true&&modalWindow ==  false)  // Load save point 4
        {
			fcPlayMenuClickSound();
			PlayerPrefs.SetInt("continuePlayData",0);
			PlayerPrefs.SetInt("DatafromMenuLoadFirst",1);
			PlayerPrefs.SetInt("levelToLoadData",9);
			PlayerPrefs.SetInt("DataSavePositionPointPlayer",1);
			Application.LoadLevel("loadingScreen");
        }
        // Same steps as the credits path in Start, plus the click sound.
        if(allGUI[5].HitTest(inputPosition)&&inputDown==true&&allGUI[5].gameObject.activeInHierarchy==true&&modalWindow ==  false)//Credits
        {
			 stateMenu = guiMenu.Credits;
			fcDisableAllGUI();
			fcPlayMenuClickSound();
			fcActiveGUI(18);
			allGUITexts[0].gameObject.SetActive(true);
			fcActiveGUI(7);
			transform.BroadcastMessage("fcSetCreditsLanguage");
			colliderWeb.enabled = true;
        }
		//options
		if(allGUI[19].HitTest(inputPosition)&&inputDown==true&&allGUI[19].gameObject.activeInHierarchy==true&&modalWindow ==  false) //Languaje
		{
			// Language screen: the two choices (23, 24) and back.
			stateMenu = guiMenu.Language;
			fcDisableAllGUI();
			fcPlayMenuClickSound();
			fcActiveGUI(23);
			fcActiveGUI(24);
			fcActiveGUI(7);
		}
		// Stores the choice immediately and has buttonProperties.bp refresh via setButton; the
		// textures for the Video screen are reloaded in the new language the next time it opens.
		if(allGUI[23].HitTest(inputPosition)&&inputDown==true&&allGUI[23].gameObject.activeInHierarchy == true&&modalWindow == false)
		{
			languageIndex = 0;
			fcPlayMenuClickSound();
			PlayerPrefs.SetInt("languageIndexData",languageIndex);
			buttonProperties.bp.setButton();
	
		}
		if(allGUI[24].HitTest(inputPosition)&&inputDown==true&&allGUI[24].gameObject.activeInHierarchy == true&&modalWindow == false)
		{
			languageIndex = 1;
			fcPlayMenuClickSound();
			PlayerPrefs.SetInt("languageIndexData",languageIndex);
			buttonProperties.bp.setButton();
	
		}
		// Audio screen: back plus entries 25-30; the handlers below use 27 (mute), 29 (down) and
		// 30 (up).
		if(allGUI[20].HitTest(inputPosition)&&inputDown==true&&allGUI[20].gameObject.activeInHierarchy==true&&modalWindow ==  false)//audio
		{
			stateMenu = guiMenu.Audio;
			fcDisableAllGUI();
			fcPlayMenuClickSound();
			fcActiveGUI(7);
			fcActiveGUI(25);
			fcActiveGUI(26);
			fcActiveGUI(27);
			fcActiveGUI(29);
			fcActiveGUI(28);
			fcActiveGUI(30);
		}
		// Mute toggle: muting zeroes the listener and keeps volume; unmuting restores the listener
		// to volume. Both cases save the flag and broadcast fcChangeButton through the whole root
		// hierarchy.
		if(allGUI[27].HitTest(inputPosition)&&inputDown==true&&allGUI[27].gameObject.activeInHierarchy ==true&&modalWindow ==false)//button mute on;
		{
			if(mute==0)
			{
				mute=1;
				fcPlayMenuClickSound();
				PlayerPrefs.SetInt("MuteData",1);
				AudioListener.volume = 0;
				transform.root.BroadcastMessage("fcChangeButton");
			}
			else
			{
				mute=0;
				fcPlayMenuClickSound();
				AudioListener.volume = volume;
				PlayerPrefs.SetInt("MuteData",0);
				transform.root.BroadcastMessage("fcChangeButton");
			}
		}
		// Acts only above 0.1 and while unmuted. If the subtraction leaves less than 0.1 the
		// volume snaps to 0, so 0.15 goes to 0.05 and then to 0.
		if(allGUI[29].HitTest(inputPosition)&&inputDown==true&&allGUI[29].gameObject.activeInHierarchy ==true&&modalWindow ==false&&volume>0.1f&&mute==0)//button volume less
		{
			volume -= 0.1f;
			fcPlayMenuClickSound();
			if(volume<0.1f)
				volume=0;
            AudioListener.volume = volume;
			PlayerPrefs.SetFloat("VolumeData",volume);
			transform.root.BroadcastMessage("fcChangeButton");
		}
		// Acts only while below 1.0 and unmuted; the value is saved and applied at once.
		if(allGUI[30].HitTest(inputPosition)&&inputDown==true&&allGUI[30].gameObject.activeInHierarchy ==true&&modalWindow ==false&&volume<1.0f&&mute==0)//button volume more
		{
			volume += 0.1f;
			fcPlayMenuClickSound();
			PlayerPrefs.SetFloat("VolumeData",volume);
			transform.root.BroadcastMessage("fcChangeButton");
			AudioListener.volume = volume;
		}
		// Video: the quality buttons are drawn by OnGUI, so only back is enabled here, after the
		// localized textures are loaded.
		if(allGUI[21].HitTest(inputPosition)&&inputDown==true&&allGUI[21].gameObject.activeInHierarchy==true&&modalWindow ==  false)//video
		{
			stateMenu = guiMenu.Video;
			fcDisableAllGUI();
			fcPlayMenuClickSound();
			fcActiveGUI(7);
			fcLoadVideoGUITextures();

		}
		// The state set here lasts only briefly: fcSensitivityScreen sets Controls before its
		// first yield, so the screen ends up as Controls.
		if(allGUI[22].HitTest(inputPosition)&&inputDown==true&&allGUI[22].gameObject.activeInHierarchy==true&&modalWindow ==  false)//controls
		{
			stateMenu = guiMenu.Video;
			fcDisableAllGUI();
			fcPlayMenuClickSound();
			StartCoroutine(fcSensitivityScreen());
		}
		// fcDifficultyScreen shows 32-35 a frame later; back is enabled now.
		if(allGUI[31].HitTest(inputPosition)&&inputDown==true&&allGUI[31].gameObject.activeInHierarchy==true&&modalWindow ==  false)//difficulty
		{
			stateMenu = guiMenu.difficultyEnum;
			fcDisableAllGUI();
			fcPlayMenuClickSound();
			StartCoroutine(fcDifficultyScreen());
			fcActiveGUI(7);
		}
		// Lowers difficulty down to 0 and saves it at once; broadcasting fcChangeButton lets the
		// elements redraw their value.
		if(allGUI[33].HitTest(inputPosition)&&inputDown==true&&allGUI[32].gameObject.activeInHierarchy==true&&modalWindow ==  false&&difficulty > 0)//difficulty less
		{
			difficulty --;
			fcPlayMenuClickSound();
			transform.root.BroadcastMessage("fcChangeButton");
			PlayerPrefs.SetInt("difficultyIndexData",difficulty);
		}
		// Raises difficulty up to 2 and saves it at once.
		if(allGUI[34].HitTest(inputPosition)&&inputDown==true&&allGUI[34].gameObject.activeInHierarchy==true&&modalWindow ==  false&&difficulty < 2)//difficulty more
		{
			difficulty ++;
			fcPlayMenuClickSound();
			transform.root.BroadcastMessage("fcChangeButton");
			PlayerPrefs.SetInt("difficultyIndexData",difficulty);
		}
		// Steps sensitivity down by 0.1 only while it is above 0.2, saving immediately.
		if(allGUI[38].HitTest(inputPosition)&&inputDown==true&&allGUI[38].gameObject.activeInHierarchy ==true&&modalWindow == false &&sensitivity >0.2f)
		{
			sensitivity-=0.1f;
			fcPlayMenuClickSound();
			PlayerPrefs.SetFloat("SensitivityData",sensitivity);
			transform.root.BroadcastMessage("fcChangeButton");
		}
		// Steps sensitivity up by 0.1 only while it is below 1.0.
		if(allGUI[39].HitTest(inputPosition)&&inputDown==true&&allGUI[39].gameObject.activeInHierarchy ==true&&modalWindow == false && sensitivity <1.0f)
		{
			sensitivity+=0.1f;
			fcPlayMenuClickSound();
			PlayerPrefs.SetFloat("SensitivityData",sensitivity);
			transform.root.BroadcastMessage("fcChangeButton");
		}
	  }
    }	
	
	/// <summary>
	/// DeleteAll erases every key, settings included, so the in-memory settings are written back
	/// through fcSaveAllSeting right after the progress fields are reset.
	/// </summary>
	public virtual void fcPlayNewGame ()
	{
		PlayerPrefs.DeleteAll();
		loadSavePoint1 = 0;
		loadSavePoint2 = 0;
		loadSavePoint3 = 0;
		loadSavePoint4 = 0;
        finishedGame = 0;
		PlayerPrefs.SetInt("gameFinishedData",0);
		// The last scene in the build list, e.g. index 11 when the build has 12 scenes.
		levelToLoad = Application.levelCount -1 ;
		fcSaveAllSeting();
		PlayerPrefs.SetInt("continuePlayData",1);
		PlayerPrefs.SetInt("showContinueData",1);
		PlayerPrefs.SetInt("levelToLoadData",levelToLoad);
        Application.LoadLevel("loadingScreen");

	}
	/// <summary>
	/// Screen coroutines share one pattern: hide everything, wait a frame, then show the new
	/// elements. Hit tests later in the same Update therefore see them as inactive, so the click
	/// that opened the screen cannot also trigger one of them.
	/// </summary>
	public virtual IEnumerator fcDifficultyScreen ()
	{
			stateMenu = guiMenu.difficultyEnum;
			fcDisableAllGUI();
			yield return null;
			fcActiveGUI(32);
			fcActiveGUI(33);
			fcActiveGUI(34);
			fcActiveGUI(35);
			fcActiveGUI(7);
	}
	/// <summary>
	/// Controls screen: sensitivity elements 36-39 and back.
	/// </summary>
	public virtual IEnumerator fcSensitivityScreen ()
	{
			stateMenu = guiMenu.Controls;
			fcDisableAllGUI();
			yield return null;
			fcActiveGUI(39);
			fcActiveGUI(38);
			fcActiveGUI(37);
			fcActiveGUI(36);
			fcActiveGUI(7);
	}
	/// <summary>
	/// stateMenu becomes Options only after the yield, so for one frame the previous state remains.
	/// </summary>
	public virtual IEnumerator fcOptionsScreen ()
	{
		fcDisableAllGUI();
		yield return null;

		fcActiveGUI(19);
		fcActiveGUI(20);
		fcActiveGUI(21);
		fcActiveGUI(22);
		fcActiveGUI(31);
		fcActiveGUI(7);
		stateMenu = guiMenu.Options;
	}
	/// <summary>
	/// Unlike fcOptionsScreen, the state is set before the yield.
	/// </summary>
	public virtual IEnumerator fcPlayScreen ()
	{
		stateMenu = guiMenu.playScreen;
		fcDisableAllGUI();
		yield return null;
		fcActiveGUI(1);
		fcActiveGUI(2);
		fcActiveGUI(3);
		fcActiveGUI(7); // Back button

	}	
	/// <summary>
	/// Works at once, with no frame delay; exit (6) is added only when
	/// selectPlatform.fcPlatformType() returns 0.
	/// </summary>
	public virtual void fcmainMenuGUI ()
	{
		stateMenu = guiMenu.mainMenu;
		fcDisableAllGUI();
		fcActiveGUI(0);
		fcActiveGUI(4);
		fcActiveGUI(5);
		
        if(selectPlatform.fcPlatformType()==0)
			fcActiveGUI(6);
		
	}
	/// <summary>
	/// Stores the dialog hit areas that Update checks while modalWindow is true.
	/// </summary>
	public virtual void setModalWinYesNo (Rect _yes, Rect _no)
	{
		rectYES=_yes;
		rectNO=_no;
	}
	/// <summary>
	/// Every screen is built by calling this first and then fcActiveGUI for each wanted index.
	/// </summary>
	public virtual void fcDisableAllGUI ()
	{
		allGUITexts[0].gameObject.SetActive(false);
		for (int i = 0;i < allGUI.Length;i ++)
		{
			allGUI[i].gameObject.SetActive(false);
		}


	}
	/// <summary>
	/// The index must be within allGUI. After activating, it sends "fcReflesh" with
	/// DontRequireReceiver, so entries without that method raise no error.
	/// </summary>
	public virtual void fcActiveGUI (int _index)
	{
		 allGUI[_index].gameObject.SetActive(true); 
		allGUI[_index].gameObject.SendMessage("fcReflesh",SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// A click during a playing sound does not restart it.
	/// </summary>
	public virtual void fcPlayMenuClickSound ()
	{
		if(!audio.isPlaying)
			audio.Play();
	}
    /// <summary>
    /// Can be called several times per frame, once per GUI event; the state blocks read only fields
    /// that Update or the buttons here change.
    /// </summary>
    public virtual void OnGUI ()
    {
        GUI.skin = guiSkin;
     // Slider panel: each slider reads a field, casts the result to int (2.7 becomes 2), and
     // writes it back. Some values go to QualitySettings at once; the others are only stored.
     if(optionsON == true)
     {
        GUI.Label(new Rect(10, 10, 200, 30), "Pixel light Count:"+ QualitySettings.pixelLightCount);
        pixelLightCount = (int)GUI.HorizontalSlider(new Rect(10, 25, 200, 30), (float)pixelLightCount, 0, 4);
        QualitySettings.pixelLightCount = pixelLightCount;

        GUI.Label(new Rect(10, 40, 300, 30), "Texture quality:"+QualitySettings.masterTextureLimit+" (0-fullres 3-eightres)");
        // The range runs from 3 to 0, so the left end is the lowest-resolution value.
        textureQuality = (int)GUI.HorizontalSlider(new Rect(10, 55, 200, 30), (float)textureQuality, 3, 0);
        QualitySettings.masterTextureLimit = textureQuality;
        GUI.Label(new Rect(10, 70, 200, 30), "Anisotropic Filtering:" + QualitySettings.anisotropicFiltering);
        anisotropicFiltering = (int)GUI.HorizontalSlider(new Rect(10, 85, 200, 30), (float)anisotropicFiltering, 0, 2);
        if (anisotropicFiltering == 0)
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        else if (anisotropicFiltering == 1)
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        else
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
        GUI.Label(new Rect(10, 100, 300, 30), "Anti Aliasing:" + QualitySettings.antiAliasing);
        antiAliasing = (int)GUI.HorizontalSlider(new Rect(10, 115, 200, 30), (float)antiAliasing, 0, 8);
        QualitySettings.antiAliasing = antiAliasing;

        // Shadow type and resolution are only stored here; fcSetQualitySetting applies resolution
        // later, as a quality level.
        GUI.Label(new Rect(10, 130, 300, 30), "Shadow Type :" + lightTypeShadow+ " (0 none 1 hard 2 soft)");
        lightTypeShadow = (int)GUI.HorizontalSlider(new Rect(10, 145, 200, 30), (float)lightTypeShadow, 0, 2);

        GUI.Label(new Rect(10, 160, 300, 30), "Shadow Resolution :" + shadowResolution+ " (0 low 1 medium 2 high)");
        shadowResolution = (int)GUI.HorizontalSlider(new Rect(10, 175, 200, 30), (float)shadowResolution, 0, 2);

        GUI.Label(new Rect(10, 190, 300, 30), "Shadow projection:" + QualitySettings.shadowProjection);
        shadowProjection = (int)GUI.HorizontalSlider(new Rect(10, 205, 200, 30), (float)shadowProjection, 0, 1);
        if (shadowProjection == 0)
            QualitySettings.shadowProjection = ShadowProjection.CloseFit;
        else
            QualitySettings.shadowProjection = ShadowProjection.StableFit;
        GUI.Label(new Rect(10, 220, 300, 30), "Shadow cascades:" + QualitySettings.shadowCascades);
        shadowCascades = (int)GUI.HorizontalSlider(new Rect(10, 235, 200, 30), (float)shadowCascades, 0, 4);
        QualitySettings.shadowCascades = shadowCascades;

        GUI.Label(new Rect(10, 250, 300, 30), "Shadow distance:" + QualitySettings.shadowDistance);
        shadowDistance = GUI.HorizontalSlider(new Rect(10, 265, 200, 30), shadowDistance, 20, 250);
        QualitySettings.shadowDistance = shadowDistance;

        GUI.Label(new Rect(10, 280, 300, 30), "Blend Weights:" + QualitySettings.blendWeights);
        blendWeights = (int)GUI.HorizontalSlider(new Rect(10, 295, 200, 30), (float)blendWeights, 0, 2);
        if (blendWeights == 0)
            QualitySettings.blendWeights = BlendWeights.OneBone;
        else if (blendWeights == 1)
            QualitySettings.blendWeights = BlendWeights.TwoBones;
        else
            QualitySettings.blendWeights = BlendWeights.FourBones;

        GUI.Label(new Rect(10, 310, 300, 30), "vSyncCount:" + QualitySettings.vSyncCount + " No,EveryVBlank,EverySecond");
        vSyncCount = (int)GUI.HorizontalSlider(new Rect(10, 325, 200, 30), (float)vSyncCount, 0, 2);
        QualitySettings.vSyncCount = vSyncCount;

        GUI.Label(new Rect(10, 340, 300, 30), "Camera Draw Distance:" + cameraDrawDistance);
        cameraDrawDistance = (int)GUI.HorizontalSlider(new Rect(10, 355, 200, 30), (float)cameraDrawDistance, 20, 500);

        GUI.Label(new Rect(10, 370, 300, 30), "HDR:" + hdr + "(0 false,1 true)");
        hdr = (int)GUI.HorizontalSlider(new Rect(10, 385, 200, 30), (float)hdr, 0, 1);

        GUI.Label(new Rect(10, 400, 300, 30), "Bloom:" + bloom + "(0 false,1 true)");
        bloom = (int)GUI.HorizontalSlider(new Rect(10, 415, 200, 30), (float)bloom, 0, 1);

        GUI.Label(new Rect(10, 430, 300, 30), "Normal maps: " + disableNormalMaps + " (0 false,1 true)");
        disableNormalMaps = (int)GUI.HorizontalSlider(new Rect(10, 445, 200, 30), (float)disableNormalMaps, 0, 1);

        GUI.Label(new Rect(Screen.width / 2, 40, 300, 30), "PC shaders:" + PCshader + "(0-false,1-true)");
        PCshader = (int)GUI.HorizontalSlider(new Rect(Screen.width / 2, 55, 200, 30), (float)PCshader, 0, 1);

        GUI.Label(new Rect(Screen.width / 2, 70, 300, 30), "Fog:" + fog + "(0-false,1-true)");
        fog = (int)GUI.HorizontalSlider(new Rect(Screen.width / 2, 85, 200, 30), (float)fog, 0, 1);

        GUI.Label(new Rect(Screen.width / 2, 100, 300, 30), "Blur:" + cameraBlur + "(0-false,1-true)");
        cameraBlur = (int)GUI.HorizontalSlider(new Rect(Screen.width / 2, 115, 200, 30), (float)cameraBlur, 0, 1);

        String[] names = QualitySettings.names;
    }
        // Video screen layout: x starts at screenHeight/4, and rows stack around screenHeight/2 in
        // steps of buttonHeight+5. With height 800 and buttonHeight 52, shadows sits at y 286,
        // textures at 343, effects at 400 and lighting at 457, with AA beside shadows.
        if(stateMenu == guiMenu.Video)
		{

			if(GUI.Button(new Rect((screenHeight/4), screenHeight/2-buttonHeight*2-5-5, buttonWidth,buttonHeight), shadowsOT))
			{
				stateMenu=guiMenu.ShadowsQ;
	            fcPlayMenuClickSound();

			}
			if(GUI.Button(new Rect((screenHeight/4), screenHeight/2+buttonHeight+5, buttonWidth,buttonHeight), lightingOT))
			{
				stateMenu=guiMenu.LightingQ;
	            fcPlayMenuClickSound();

			}
			if(GUI.Button(new Rect((screenHeight/4), screenHeight/2, buttonWidth,buttonHeight), effectsOT))
			{
				stateMenu=guiMenu.EffectsQ;
	            fcPlayMenuClickSound();

			}
			if(GUI.Button(new Rect((screenHeight/4), screenHeight/2-buttonHeight-5, buttonWidth,buttonHeight), texturesOT))
			{
				stateMenu=guiMenu.TexturesQ;
	            fcPlayMenuClickSound();

			}
			
			if(GUI.Button(new Rect((screenHeight/4)+buttonWidth+5, screenHeight/2+-buttonHeight*2-5-5, buttonWidth,buttonHeight), aaOT))
			{
				stateMenu=guiMenu.AAQ;
	            fcPlayMenuClickSound();

			}
		}
		// Each selector row has a label, left arrow, level bar and right arrow, at x offsets of
		// buttonWidth, then buttonHeight, then buttonWidth again. GUI.Button is evaluated first,
		// so the arrow is always drawn but only changes the value inside the range.
		if(stateMenu == guiMenu.ShadowsQ)
		{
			GUI.DrawTexture(new Rect((screenHeight/4), screenHeight/2-(buttonHeight+5), buttonWidth,buttonHeight), shadowQualityOT,ScaleMode.ScaleToFit, true);
			// With no matching branch, the bar keeps its previous texture.
			if(lightTypeShadow ==0)
				shadowQualityBar = lowBar;
			else if(lightTypeShadow ==1)
				shadowQualityBar = mediumBar;
			else if(lightTypeShadow == 2)
				shadowQualityBar = highBar;
			if(GUI.Button(new Rect((screenHeight/4+(buttonWidth)), screenHeight/2-(buttonHeight+5), buttonHeight,buttonHeight), selectLeftOT)&&lightTypeShadow>0)
			{
				lightTypeShadow --;
	            fcPlayMenuClickSound();

			}
			GUI.DrawTexture(new Rect((screenHeight/4+(buttonWidth+buttonHeight)), screenHeight/2-(buttonHeight+5), buttonWidth,buttonHeight), shadowQualityBar,ScaleMode.ScaleToFit, true);
			
			if(GUI.Button(new Rect((screenHeight/4+(buttonWidth+buttonHeight+buttonWidth)), screenHeight/2-(buttonHeight+5), buttonHeight,buttonHeight), selectRightOT)&&lightTypeShadow<2)
			{
				lightTypeShadow ++;
				fcPlayMenuClickSound();

			}
			
			
			
			 //shadow resolution
			GUI.DrawTexture(new Rect((screenHeight/4), screenHeight/2, buttonWidth,buttonHeight), shadowResolutionOT,ScaleMode.ScaleToFit, true);
			if(shadowResolution ==0)
				shadowResolutionBar = lowBar;
			else if(shadowResolution ==1)
				shadowResolutionBar = mediumBar;
			else if(shadowResolution == 2)
				shadowResolutionBar = highBar;
			if(GUI.Button(new Rect((screenHeight/4+(buttonWidth)), screenHeight/2, buttonHeight,buttonHeight), selectLeftOT)&&shadowResolution>0)
			{
				shadowResolution --;
				fcPlayMenuClickSound();

			}
			GUI.DrawTexture(new Rect((screenHeight/4+(buttonWidth+buttonHeight)), screenHeight/2, buttonWidth,buttonHeight), shadowResolutionBar,ScaleMode.ScaleToFit, true);
			if(GUI.Button(new Rect((screenHeight/4+(buttonWidth+buttonHeight+buttonWidth)), screenHeight/2, buttonHeight,buttonHeight), selectRightOT)&&shadowResolution<2)
			{
				shadowResolution ++;
				fcPlayMenuClickSound();

			}
		}
		// Lighting: the level runs 0-3 here, and disableNormalMaps follows it on every draw.
		if(stateMenu == guiMenu.LightingQ)
		{
			GUI.DrawTexture(new Rect((screenHeight/4), screenHeight/2-(buttonHeight+5), buttonWidth,buttonHeight), lightingQualityOT,ScaleMode.ScaleToFit, true);
			if(pixelLightCount ==0)
				disableNormalMaps = 0;
			else
				disableNormalMaps = 1;
			if(pixelLightCount ==0)
				lightingQualityBar = lowBar;
			else if(pixelLightCount ==1)
				lightingQualityBar = mediumBar;
			else if(pixelLightCount == 2)
				lightingQualityBar = highBar;
			else if(pixelLightCount == 3)
				lightingQualityBar = veryHighBar;
			if(GUI.Button(new Rect((screenHeight/4+(buttonWidth)), screenHeight/2-(buttonHeight+5), buttonHeight,buttonHeight), selectLeftOT)&&pixelLightCount>0)
			{
				pixelLightCount --;
				fcPlayMenuClickSound();

			}
			GUI.DrawTexture(new Rect((screenHeight/4+(buttonWidth+buttonHeight)), screenHeight/2-(buttonHeight+5), buttonWidth,buttonHeight), lightingQualityBar,ScaleMode.ScaleToFit, true);
			if(GUI.Button(new Rect((screenHeight/4+(buttonWidth+buttonHeight+buttonWidth)), screenHeight/2-(buttonHeight+5), buttonHeight,buttonHeight), selectRightOT)&&pixelLightCount<3)
			{
				pixelLightCount ++;
				fcPlayMenuClickSound();

			}

		}
		// This selector is inverted: left raises textureQuality (lower resolution) and right
		// lowers it, so the bar reads low at 3 and very high at 0.
		if(stateMenu == guiMenu.TexturesQ)
		{
			GUI.DrawTexture(new Rect((screenHeight/4), screenHeight/2-(buttonHeight+5), buttonWidth,buttonHeight), texturesQualityOT,ScaleMode.ScaleToFit, true);
			if(textureQuality ==3)
				texturesQualityBar = lowBar;
			else if(textureQuality ==2)
				texturesQualityBar = mediumBar;
			else if(textureQuality == 1)
				texturesQualityBar = highBar;
			else if(textureQuality == 0)
				texturesQualityBar = veryHighBar;
			
			if(GUI.Button(new Rect((screenHeight/4+(buttonWidth)), screenHeight/2-(buttonHeight+5), buttonHeight,buttonHeight), selectLeftOT)&&textureQuality<3)
			{
				textureQuality ++;
	            fcPlayMenuClickSound();

			}
			GUI.DrawTexture(new Rect((screenHeight/4+(buttonWidth+buttonHeight)), screenHeight/2-(buttonHeight+5), buttonWidth,buttonHeight), texturesQualityBar,ScaleMode.ScaleToFit, true);
			if(GUI.Button(new Rect((screenHeight/4+(buttonWidth+buttonHeight+buttonWidth)), screenHeight/2-(buttonHeight+5), buttonHeight,buttonHeight), selectRightOT)&&textureQuality>0)
			{
				textureQuality --;
				fcPlayMenuClickSound();

			}
		}
				
		// Fog is a single checkbox whose image shows the current value and flips it on click.
		if(stateMenu == guiMenu.EffectsQ)
		{
			GUI.DrawTexture(new Rect((screenHeight/4), screenHeight/2-buttonHeight*2-5-5, buttonWidth,buttonHeight), fogOT,ScaleMode.ScaleToFit, true);
			if(fog ==1)
				fogBar = markOnOT;
			else
				fogBar = markOffOT;
			if(GUI.Button(new Rect((screenHeight/4+buttonWidth), screenHeight/2-buttonHeight*2-5-5, buttonHeight,buttonHeight), fogBar))
			{
				if(fog ==0)
				{
					fog = 1;
					fogBar = markOnOT;
					fcPlayMenuClickSound();
				}
				else
				{
					fog = 0;
					fogBar = markOffOT;
	            	fcPlayMenuClickSound();

				}

			}
		}
        // Arrows move antiAliasing between 0, 2 and 4 in steps of 2, with a bar image for each.
        if (stateMenu == guiMenu.AAQ)
        {
            GUI.DrawTexture(new Rect((screenHeight / 4), screenHeight / 2 - (buttonHeight + 5), buttonWidth, buttonHeight), aaOT, ScaleMode.ScaleToFit, true);
            if (antiAliasing == 0)
                aaBar = aa0;
            else if (antiAliasing == 2)
                aaBar = aa2;
            else if (antiAliasing == 4)
                aaBar = aa4;
            
            if (GUI.Button(new Rect((screenHeight / 4 + (buttonWidth)), screenHeight / 2 - (buttonHeight + 5), buttonHeight, buttonHeight), selectLeftOT) && antiAliasing > 0)
            {
                antiAliasing-=2;
                fcPlayMenuClickSound();

            }
            GUI.DrawTexture(new Rect((screenHeight / 4 + (buttonWidth + buttonHeight)), screenHeight / 2 - (buttonHeight + 5), buttonWidth, buttonHeight), aaBar, ScaleMode.ScaleToFit, true);

            if (GUI.Button(new Rect((screenHeight / 4 + (buttonWidth + buttonHeight + buttonWidth)), screenHeight / 2 - (buttonHeight + 5), buttonHeight, buttonHeight), selectRightOT) && antiAliasing < 4)
            {
                antiAliasing+=2;
                fcPlayMenuClickSound();

            }

        }
    }
    /// <summary>
    /// Applies the settings first and only then writes them, waiting on the started coroutine.
    /// </summary>
    public virtual IEnumerator fcSaveQualitySettings ()
	{
		yield return StartCoroutine("fcSetQualitySetting");
		fcSaveAllSeting();
	}
	/// <summary>
	/// Writes every setting, the save-point flags, best time and the audio settings. The float
	/// shadow distance is stored as an int, and "wasLanguageSelected" is always set to 1.
	/// </summary>
	public virtual void fcSaveAllSeting()
	{
        PlayerPrefs.SetInt("shadowResolutionData", shadowResolution);
        PlayerPrefs.SetInt("pixelLightCountData", pixelLightCount);
        PlayerPrefs.SetInt("textureQualityData", textureQuality);
        PlayerPrefs.SetInt("lightTypeShadowData", lightTypeShadow);
        PlayerPrefs.SetInt("anisotropicFilteringData", anisotropicFiltering);
        PlayerPrefs.SetInt("antiAliasingData", antiAliasing);
        PlayerPrefs.SetInt("softParticlesData", softParticles);
        PlayerPrefs.SetInt("shadowProjectionData", shadowProjection);
        PlayerPrefs.SetInt("shadowCascadesData", shadowCascades);
        PlayerPrefs.SetInt("shadowDistanceData", (int)shadowDistance);
        PlayerPrefs.SetInt("blendWeightsData", blendWeights);
        PlayerPrefs.SetInt("vSyncCountData", vSyncCount);
        PlayerPrefs.SetInt("cameraDrawDistanceData", cameraDrawDistance);
        PlayerPrefs.SetInt("hdrData", hdr);
        PlayerPrefs.SetInt("bloomData", bloom);
        PlayerPrefs.SetInt("disableNormalMapsData", disableNormalMaps);
        PlayerPrefs.SetInt("languageIndexData", languageIndex);
        PlayerPrefs.SetInt("PCshaderData", PCshader);
        PlayerPrefs.SetInt("fogData", fog);
        PlayerPrefs.SetInt("difficultyIndexData", difficulty);
        PlayerPrefs.SetInt("cameraBlurData", cameraBlur);
        PlayerPrefs.SetFloat("SensitivityData", sensitivity);
        PlayerPrefs.SetInt("wasLanguageSelected", 1);
        PlayerPrefs.SetInt("loadSavePoint1Data", loadSavePoint1);
        PlayerPrefs.SetInt("loadSavePoint2Data", loadSavePoint2);
        PlayerPrefs.SetInt("loadSavePoint3Data", loadSavePoint3);
        PlayerPrefs.SetInt("loadSavePoint4Data", loadSavePoint4);
        PlayerPrefs.SetInt("gameFinishedData", finishedGame);
        PlayerPrefs.SetFloat("DataBestTime", bestTime);
        saveAudioSettings();
	}
	/// <summary>
	/// Missing keys get the defaults written here, which override the field initializers. On a
	/// fresh install, for example, shadow type is 2, resolution 1, fog 1, draw distance 100,
	/// difficulty 1 and sensitivity 0.3.
	/// </summary>
	public virtual IEnumerator fcLoadQualitySetting()
	{
        lightTypeShadow = PlayerPrefs.GetInt("lightTypeShadowData", 2);
        shadowResolution = PlayerPrefs.GetInt("shadowResolutionData", 1);
        pixelLightCount = PlayerPrefs.GetInt("pixelLightCountData", 0);
        textureQuality = PlayerPrefs.GetInt("textureQualityData", 0);
        anisotropicFiltering = PlayerPrefs.GetInt("anisotropicFilteringData", 0);
        antiAliasing = PlayerPrefs.GetInt("antiAliasingData", 0);
        softParticles = PlayerPrefs.GetInt("softParticlesData", 0);
        shadowProjection = PlayerPrefs.GetInt("shadowProjectionData", 1);
        shadowCascades = PlayerPrefs.GetInt("shadowCascadesData", 2);
        shadowDistance = PlayerPrefs.GetInt("shadowDistanceData", 20);
        blendWeights = PlayerPrefs.GetInt("blendWeightsData", 2);
        vSyncCount = PlayerPrefs.GetInt("vSyncCountData", 0);
        cameraDrawDistance = PlayerPrefs.GetInt("cameraDrawDistanceData", 100);
        hdr = PlayerPrefs.GetInt("hdrData", 0);
        bloom = PlayerPrefs.GetInt("bloomData", 0);
        disableNormalMaps = PlayerPrefs.GetInt("disableNormalMapsData", 0);
        languageIndex = PlayerPrefs.GetInt("languageIndexData", 0);
        PCshader = PlayerPrefs.GetInt("PCshaderData", 0);
        fog = PlayerPrefs.GetInt("fogData", 1);
        // Audio is loaded in the middle of the sequence; it also applies the listener volume.
        fcLoadAudioSettings();
        difficulty = PlayerPrefs.GetInt("difficultyIndexData",1);
        cameraBlur = PlayerPrefs.GetInt("cameraBlurData",0);
        sensitivity = PlayerPrefs.GetFloat("SensitivityData",0.3f);
        bestTime = PlayerPrefs.GetFloat("DataBestTime",0);
        yield return StartCoroutine("fcSetQualitySetting");
	}
	/// <summary>
	/// SetQualityLevel replaces all quality settings with that level's values, so the individual
	/// settings must be applied after it or the level would overwrite them.
	/// </summary>
	public virtual void fcSetQualitySetting()
	{
		if(shadowResolution == 0)
			QualitySettings.SetQualityLevel(0,true);
		
		if(shadowResolution == 1)
			QualitySettings.SetQualityLevel(1,true);

		if(shadowResolution == 2)
			QualitySettings.SetQualityLevel(2,true);
		
        if (anisotropicFiltering == 0)
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        else if (anisotropicFiltering == 1)
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        else
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;

        QualitySettings.pixelLightCount = pixelLightCount;
		QualitySettings.masterTextureLimit = textureQuality;
		QualitySettings.antiAliasing = antiAliasing;

        if (shadowProjection == 0)
            QualitySettings.shadowProjection = ShadowProjection.CloseFit;
        else
            QualitySettings.shadowProjection = ShadowProjection.StableFit;

        QualitySettings.shadowCascades = shadowCascades;
        QualitySettings.shadowDistance = shadowDistance;
        if (blendWeights == 0)
            QualitySettings.blendWeights = BlendWeights.OneBone;
        else if (blendWeights == 1)
            QualitySettings.blendWeights = BlendWeights.TwoBones;
        else
            QualitySettings.blendWeights = BlendWeights.FourBones;

        QualitySettings.vSyncCount = vSyncCount;
	}
	/// <summary>
	/// Missing keys count as 0, meaning not saved and not finished.
	/// </summary>
	public virtual void fcLoadSaveGames ()
	{
		loadSavePoint1 = PlayerPrefs.GetInt("loadSavePoint1Data",0);
		loadSavePoint2 = PlayerPrefs.GetInt("loadSavePoint2Data",0);
		loadSavePoint3 = PlayerPrefs.GetInt("loadSavePoint3Data",0);
		loadSavePoint4 = PlayerPrefs.GetInt("loadSavePoint4Data",0);
        finishedGame = PlayerPrefs.GetInt("gameFinishedData", 0);
	
	}
    /// <summary>
    /// The listener first gets the stored volume and is then zeroed if muted; the volume field
    /// keeps the stored value for unmuting.
    /// </summary>
    public virtual void fcLoadAudioSettings()
    {
        mute = PlayerPrefs.GetInt("MuteData",0);
        volume = PlayerPrefs.GetFloat("VolumeData",1.0f);
        AudioListener.volume = volume;
        if(mute == 1)
            AudioListener.volume = 0;
        
    }
    /// <summary>
    /// Called from fcSaveAllSeting, and so on both the back-out save and the new-game save.
    /// </summary>
    public virtual void saveAudioSettings()
    {
        //save Audio Settings
        PlayerPrefs.SetInt("MuteData",mute);
        PlayerPrefs.SetFloat("VolumeData",volume);

    }

    /// <summary>
    /// Runs once in Start, so later resolution changes are not followed. With the 130 DPI fallback,
    /// buttonWidth is 104 and buttonHeight 52.
    /// </summary>
    public virtual void fcGUIResolution()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        screenDPI = Screen.dpi;
        if(screenDPI == 0)
            screenDPI = 130;
        buttonWidth =(int) (screenDPI*0.8f);
        buttonHeight = buttonWidth/2;
    }
	/// <summary>
	/// Language-neutral images load from "textMenu/", localized ones from
	/// "textMenu/&lt;lang&gt;/&lt;name&gt;_&lt;lang&gt;". A missing asset gives null, and the
	/// texture is then left undrawn.
	/// </summary>
	public virtual void fcLoadVideoGUITextures()
	{
		languageSwitch = selectLanguage.fcGetLanguage();
		 selectLeftOT = Resources.Load("textMenu/"+ "selectLeft")as Texture;
		 selectRightOT = Resources.Load("textMenu/"+ "selectRight")as Texture;
		 markOffOT = Resources.Load("textMenu/"+ "markOff")as Texture;
		 markOnOT = Resources.Load("textMenu/"+ "markOn")as Texture;

		 shadowsOT = Resources.Load("textMenu/"+ languageSwitch + "/" + "shadows" + "_" + languageSwitch)as Texture;
		 effectsOT = Resources.Load("textMenu/"+ languageSwitch + "/" + "effects" + "_" + languageSwitch)as Texture;;
		 lightingOT = Resources.Load("textMenu/"+ languageSwitch + "/" + "lighting" + "_" + languageSwitch)as Texture;;
		 texturesOT  =Resources.Load("textMenu/"+ languageSwitch + "/" + "textures" + "_" + languageSwitch)as Texture;;
		 lowBar = Resources.Load("textMenu/"+ languageSwitch + "/" + "low" + "_" + languageSwitch) as Texture;
		 mediumBar = Resources.Load("textMenu/"+ languageSwitch + "/" + "medium" + "_" + languageSwitch)as Texture;
		 highBar = Resources.Load("textMenu/"+ languageSwitch + "/" + "high" + "_" + languageSwitch)as Texture;
		 veryHighBar = Resources.Load("textMenu/"+ languageSwitch + "/" + "very_high" + "_" + languageSwitch)as Texture;
		 shadowQualityOT  =Resources.Load("textMenu/"+ languageSwitch + "/" + "shadow_quality" + "_" + languageSwitch)as Texture;;
		 shadowResolutionOT  =Resources.Load("textMenu/"+ languageSwitch + "/" + "shadow_resolution" + "_" + languageSwitch)as Texture;;
		 lightingQualityOT = Resources.Load("textMenu/"+ languageSwitch + "/" + "lighting_quality" + "_" + languageSwitch)as Texture;;
		 lightingQualityOT  =Resources.Load("textMenu/"+ languageSwitch + "/" + "lighting_quality" + "_" + languageSwitch)as Texture;;
		 texturesQualityOT  =Resources.Load("textMenu/"+ languageSwitch + "/" + "textures_quality" + "_" + languageSwitch)as Texture;;
		 blurOT  =Resources.Load("textMenu/"+ languageSwitch + "/" + "blur" + "_" + languageSwitch)as Texture;;
		 bloomOT  = Resources.Load("textMenu/"+ languageSwitch + "/" + "bloom" + "_" + languageSwitch)as Texture;
		 HDROT = Resources.Load("textMenu/"+ languageSwitch + "/" + "hdr" + "_" + languageSwitch)as Texture;;
		 fogOT = Resources.Load("textMenu/"+ languageSwitch + "/" + "fog" + "_" + languageSwitch)as Texture;;
        aaOT  = Resources.Load("textMenu/" + languageSwitch + "/" + "aa"  + "_" + languageSwitch) as Texture;;

        aa0 = Resources.Load("textMenu/"+ "aa0")as Texture;
        aa2 = Resources.Load("textMenu/" + "aa2") as Texture;
        aa4 = Resources.Load("textMenu/" + "aa4") as Texture;
        aa8 = Resources.Load("textMenu/" + "aa8") as Texture;
        // Frees textures no longer referenced, such as a set loaded earlier for another language.
        Resources.UnloadUnusedAssets();
	}

}
