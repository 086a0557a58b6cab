using UnityEngine;
using System.Collections;

/// <summary>
/// Level exit trigger. When the player enters, it saves progress and loads nextSceneToLoad, or ends
/// the game when endGame is set.
/// </summary>
public class nextLevelLoad : MonoBehaviour {

	public int nextSceneToLoad;																											// level to load
	public int entered;
	public int continuePlay;																											// use save point after next scene loading
	public int savePointIndex;
	public string savePointName;
	public string tempString;
	public int savePointIndexForSavedLoad;
	public int saveSceneIndexForSavedLoad;
	public int savedContinue;																											// saved to player prefs as info is save point was used or not
	public bool demoLevel;																												// enable when in demo version
	
	public bool endGame;																									// level is end game - stop game and load main menu and show credits
	
	public int finishedGame;																													// used when completed game
	
	public bool startTriggerTimePause;
	
	/// <summary>
	/// Values set on the component in the inspector replace these defaults.
	/// </summary>
	public nextLevelLoad () {
		nextSceneToLoad = 3;																											// default next loaded scene level2
		continuePlay = 1;
		startTriggerTimePause = true;																									// disable trigger after playing this level
	}
	
	public void Awake()
	{
		startTriggerTimePause = true;
		
	}

	public IEnumerator Start() {

		continuePlay = PlayerPrefs.GetInt("continuePlayData",0);																		// is game saved or used for new play
		if(continuePlay == 1)
			savedContinue = PlayerPrefs.GetInt(Application.loadedLevelName +this.gameObject.name, 0);									// save where was used - where was called continue
		
		
		savePointName = this.gameObject.name;																							// get save point index from savePointName
		// The GameObject name must start with a digit, and only that one digit is used. Any other
		// first character makes int.Parse throw.
		tempString = savePointName[0].ToString();																						// get index from name of level load save point
		savePointIndex = int.Parse(tempString);
		
		savePointIndexForSavedLoad = PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer", 0);										// save point for saved game
		saveSceneIndexForSavedLoad = PlayerPrefs.GetInt("DataActualSceneIndex", 2);														// index of level scene number
		
		finishedGame = PlayerPrefs.GetInt("gameFinishedData", 0);																		// if game completed set to 1
		
		if(demoLevel == true)																											// if level is demo note next level is first level - used in demo version where demo is first level
			nextSceneToLoad = 1;
		
		// Entries during the first 0.2 s after load are ignored.
		yield return new WaitForSeconds (0.2f);
		startTriggerTimePause = false;																									// enable trigger after few seconds
	}
		
	public void Update () {

	}
	
	public IEnumerator OnTriggerEnter(Collider other) {
	
		if(!startTriggerTimePause && entered == 0 && other.CompareTag("Player"))														// start trigger
		{	



			PlayerPrefs.SetInt ("DatafromMenuLoadFirst", 0);																			// for restart button - reset first load after new game button pressed - not used for now
			
			// A finished game clears savedContinue, so this exit runs again even if it was used
			// before.
			if(finishedGame == 1){
            	print ("game done, continue in menu");
            	PlayerPrefs.SetInt ("continuePlayData", 1);																					// game is done show continue button at main menu
				savedContinue = 0;
				continuePlay = 1;
				PlayerPrefs.SetInt ("showContinueData", 1);
			}
			
			// The else-if binds to the inner if, so the end-game branch also runs only while
			// savedContinue is 0.
			if(savedContinue == 0)																										// show savepression position
			if(entered == 0 && endGame == false)																						// if not entered in other save point and not end of game
			{
				// These are read again here because checkpoints may have rewritten the keys since
				// Start.
				continuePlay = PlayerPrefs.GetInt("continuePlayData", 1);
				savePointIndexForSavedLoad = PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer", 0);
				saveSceneIndexForSavedLoad = PlayerPrefs.GetInt("DataActualSceneIndex", 2);
				entered = 1;
				
				if(continuePlay == 1)	// choose data for save depending on continue played or not
				{
					// The next scene starts from save point 0.
					PlayerPrefs.SetInt ("ActualDataSavePositionPointPlayer", 0);													// reset saved positions
					PlayerPrefs.SetInt("DataSavePositionPointPlayer", 0);
					PlayerPrefs.SetInt("DataActualSceneIndex",nextSceneToLoad);
					PlayerPrefs.SetInt ("continuePlayData", 1);																	// set continue post save play
					savedContinue = 1;																								// save data for load point in the level
					PlayerPrefs.SetInt(Application.loadedLevelName +this.gameObject.name,savedContinue);
				}
				else
				{
					PlayerPrefs.SetInt("DataSavePositionPointPlayer",0);															// save position index
					PlayerPrefs.SetInt("DataSceneIndex",nextSceneToLoad);															// index of level or scene
					PlayerPrefs.SetInt ("continuePlayData", 0);																		// set continue post save play position
					// The continue record moves on only from a scene past the saved one, or from the
					// saved scene at a point above the saved point.
					if(Application.loadedLevel > saveSceneIndexForSavedLoad || (Application.loadedLevel == saveSceneIndexForSavedLoad && savePointIndex > savePointIndexForSavedLoad))		// if is after - bigger if save point is bigger
					{
						PlayerPrefs.SetInt ("continuePlayData", 1);
						PlayerPrefs.SetInt ("ActualDataSavePositionPointPlayer", 0);
						PlayerPrefs.SetInt ("DataActualSceneIndex",nextSceneToLoad);
					}
				}
				// Receivers such as changeWeaponTutorialInfo put this number into their
				// PlayerPrefs keys, so their state is read back only with 42.
				transform.root.BroadcastMessage("fcSaveGame", 42);																	// save game
				yield return new WaitForSeconds (0.23f);																					
				PlayerPrefs.SetInt("levelToLoadData",nextSceneToLoad);																// load level
				Application.LoadLevel("loadingScreen");
			}else if (endGame == true){
				entered = 1;
				// Hides continue in the menu and marks the game as finished for later triggers.
				PlayerPrefs.SetInt("showContinueData",0);																			// end game name
				PlayerPrefs.SetInt("gameFinishedData",1);
				textReader.tr.fcGetTextPart(28);																					// show message on screen from text file
				StartCoroutine(ingameMenu.im.fcFadeToBlackEndGame());	
				
				yield return new WaitForSeconds (3);
				transform.root.BroadcastMessage("fcDisableWalk",true);
				FPSWalkerTouch.fw.fcFreezPlayer();
				transform.root.BroadcastMessage("disableGUI",false);
				// Only this message tolerates having no receiver. The others log an error if
				// nothing handles them.
				transform.root.BroadcastMessage("endPlayerAI", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds (4);
				
				// The menu loads about 7 s after entry: 3 s plus 4 s.
				PlayerPrefs.SetInt("levelToLoadData",1);   // load menu
				PlayerPrefs.SetInt("ShowMenuCreditsData",1);
				Application.LoadLevel("loadingScreen");
			}
			
		}
	}
	
}
