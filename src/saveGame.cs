using UnityEngine;
using System.Collections;

/// <summary>
/// Checkpoint trigger. It saves progress once when the player enters, unless demo is set.
/// </summary>
public class saveGame : MonoBehaviour {

	public int entered;
	
	public int savePointIndex;
	public string savePointName;
	public string tempString;
	
	public int continuePlay;																										// player prefs is used to continue game after restart or new app run
	
	public int savePointIndexForSavedLoad;
	public int saveSceneIndexForSavedLoad;
	
	public int savedContinue;
	public int loadedSavedLoadPositionPoint;
	
	public int finishedGame;
	
	public bool startTriggerTimePause;
	
	public bool demo;

	public saveGame () {
		continuePlay = 1;
		
		startTriggerTimePause = true;
	}

	/// <summary>
	/// Prefs are read in Awake. Start only delays enabling the trigger by 0.2 s.
	/// </summary>
	public void Awake () {
		startTriggerTimePause = true;
	
		savePointName = this.gameObject.name;																						// save point
		// The name must start with one digit, which is the checkpoint index. Any other first
		// character makes int.Parse throw.
		tempString = savePointName[0].ToString();																					// get index from name of level load save point
		savePointIndex = int.Parse(tempString);
		
		continuePlay = PlayerPrefs.GetInt("continuePlayData",0);																	// if continue or new state
		if(continuePlay == 1)
		savedContinue = PlayerPrefs.GetInt(Application.loadedLevelName +this.gameObject.name, 0);									// save where was used
		
		
		// if is saved higher index save
		savePointIndexForSavedLoad = PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer", 0);									// save point
		
		saveSceneIndexForSavedLoad = PlayerPrefs.GetInt("DataActualSceneIndex", 2);													// index of level scene
		
		loadedSavedLoadPositionPoint = PlayerPrefs.GetInt("DataSavePositionPointPlayer", 0);										// played load game from save point state
		finishedGame = PlayerPrefs.GetInt("gameFinishedData", 0);																	// when game finished
	}

	public IEnumerator Start () {
		yield return new WaitForSeconds (0.2f);
		startTriggerTimePause = false;																								// enable trigger after game save 
	}

	public void Update () {

	}
	
	public void OnTriggerEnter(Collider other) {

		if(demo == false && !startTriggerTimePause && entered == 0 && other.CompareTag("Player"))									// only for player
		{
			
			PlayerPrefs.SetInt ("DatafromMenuLoadFirst", 0);																		// set data from menu load gamte - first record
			
			if(finishedGame == 1){																									// show continual button on main menu - game state
            	PlayerPrefs.SetInt ("continuePlayData", 1);																			// used to continue menu if was completed game
				savedContinue = 0;
				continuePlay = 1;
				
				PlayerPrefs.SetInt ("showContinueData", 1);
			}

			
			if(savedContinue == 0)																									// do not save of was saved
			if(entered == 0)																										// save in not entered already in different save point
			{
				if(savedContinue == 0 )																								// if was not used before - prevent save on second try - used after death
				{
				savePointIndexForSavedLoad = PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer", 0);
				saveSceneIndexForSavedLoad = PlayerPrefs.GetInt("DataActualSceneIndex", 2);
				
				entered = 1;
				// A missing key reads as 0 here, so play without a stored flag takes the save-play
				// branch.
				continuePlay = PlayerPrefs.GetInt("continuePlayData", 0);
			
				if(continuePlay == 1)	// choose data for save depending on continue played or not 				used for checkpoints in level
				{
					// Continue play writes the checkpoint straight to the Actual keys that are
					// used to resume.
					PlayerPrefs.SetInt ("ActualDataSavePositionPointPlayer", savePointIndex);									// save position index
					PlayerPrefs.SetInt ("DataActualSceneIndex",Application.loadedLevel);										// index of level scene
					
					savedContinue = 1;																							// save data for load point in the level
					PlayerPrefs.SetInt(Application.loadedLevelName +this.gameObject.name,savedContinue);
				}
				else																											// save play
				{
					PlayerPrefs.SetInt("DataSavePositionPointPlayer",savePointIndex);											// save position index
					PlayerPrefs.SetInt("DataSceneIndex",Application.loadedLevel);												// index of level scene
					PlayerPrefs.SetInt ("continuePlayData", 0);																	// set up save post save continue game play
					// The record only moves forward. With point 2 saved in scene 3, point 3 in
					// scene 3 or point 1 in scene 4 moves the record, but point 1 in scene 3 does not.
					if(Application.loadedLevel > saveSceneIndexForSavedLoad || (Application.loadedLevel == saveSceneIndexForSavedLoad && savePointIndex > savePointIndexForSavedLoad))	// is in a later level, or in the highest level and save point is highest
					{
						PlayerPrefs.SetInt ("continuePlayData", 1);																// post save play on continue
						PlayerPrefs.SetInt ("ActualDataSavePositionPointPlayer", savePointIndex);								// save on higher save point
						PlayerPrefs.SetInt ("DataActualSceneIndex",Application.loadedLevel);									// save point
					}
				}
					
					// Checkpoint 1 in scenes 3, 5, 7 and 9 each sets its own flag.
					if(savePointIndex == 1 && Application.loadedLevel == 3)
						PlayerPrefs.SetInt ("loadSavePoint1Data", 1);
					
					if(savePointIndex == 1 && Application.loadedLevel == 5)
						PlayerPrefs.SetInt ("loadSavePoint2Data", 1);
						
					if(savePointIndex == 1 && Application.loadedLevel == 7)
						PlayerPrefs.SetInt ("loadSavePoint3Data", 1);
					
					if(savePointIndex == 1 && Application.loadedLevel == 9)
						PlayerPrefs.SetInt ("loadSavePoint4Data", 1);
						
					// loadedSavedLoadPositionPoint is read once in Awake. For example, after
					// loading from point 2, points 1 and 2 do not broadcast the save.
					if(savePointIndex > loadedSavedLoadPositionPoint)
					{
					transform.root.BroadcastMessage("fcSaveGame", savePointIndex);
					textReader.tr.fcGetGameSaveInfo();
					}
					
				}
			}
		}		
	}
	
}
