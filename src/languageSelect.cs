using UnityEngine;

[System.Serializable]
public class languageSelect : MonoBehaviour
{
	public GUITexture[] allGUI;

	public int selectedLanguage;

	public Vector3 inputPosition;	
	public bool inputDown;
	
	public  int wasLanguageSelected;
	
	public int levelToLoad = 1;

	// Use this for initialization;

	public void Start ()
	{
		// 0 means first run, which shows the language choice.
		wasLanguageSelected = PlayerPrefs.GetInt ("wasLanguageSelected",0);
		
		// if language was selected before load directly menu
		if (wasLanguageSelected == 1)
			loadNextLevelMenu ();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
		
		inputPosition = Input.mousePosition;
		// Reacts on press, while the in-game menu reacts on release.
		inputDown = Input.GetButtonDown ("Fire1");
		
		
		//english - make normal
		if (allGUI [0].HitTest (inputPosition) && inputDown) {
			fcPlayMenuClickSound ();
			selectedLanguage = 0;

			//save data
			PlayerPrefs.SetInt ("languageIndexData", selectedLanguage);

			wasLanguageSelected = 1;
			PlayerPrefs.SetInt ("wasLanguageSelected",wasLanguageSelected);

			loadNextLevelMenu ();
		}
		
		// check its czs
		if (allGUI [1].HitTest (inputPosition) && inputDown) {
			fcPlayMenuClickSound ();
			selectedLanguage = 1;

			//save data
			PlayerPrefs.SetInt ("languageIndexData", selectedLanguage);
			wasLanguageSelected = 1;
			PlayerPrefs.SetInt ("wasLanguageSelected",wasLanguageSelected);

			loadNextLevelMenu ();
		}
		
		
	}


	//language screen/title screen
	public void loadNextLevelMenu ()
	{



		// Scenes are not loaded directly; the target index goes to the loading screen via
		// PlayerPrefs.
		levelToLoad=1;
		PlayerPrefs.SetInt ("levelToLoadData", levelToLoad);
		Application.LoadLevel ("loadingScreen");
		

	}

	public void fcPlayMenuClickSound ()
	{
		// Skips replay if a click sound is still playing. The scene change follows immediately, so
		// the sound may be cut.
		if (!audio.isPlaying)
			audio.Play ();
	}
}
