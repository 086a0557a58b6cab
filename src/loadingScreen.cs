/*
 * Serves as the in-between scene: Awake reads the target level and language index from
 * PlayerPrefs, and Start shows a localized loading text, then loads that level by build index.
 */
using UnityEngine;

[System.Serializable]
public class loadingScreen : MonoBehaviour {
	
	public int levelToLoad;
	
	public int continuePlay=1;
	
	public GUIText GUILoading;

	public string loadingText;	
	public int languageIndex =0;
	
	
	public void Awake ()
	{
		

		
		// With no stored value this is 0, so the first level in the build is loaded.
		levelToLoad = PlayerPrefs.GetInt ("levelToLoadData");
		languageIndex = PlayerPrefs.GetInt("languageIndexData",0);

				
				
		
		
		
	}

	
	//Mono
	public void Start ()
	{
		


		if (languageIndex==0)
			loadingText="Loading...";

		else if (languageIndex==1)
			loadingText="Načítání...";
		else
			loadingText="Loading...";
		

		
		GUILoading.text=loadingText;
		
		Application.LoadLevel(levelToLoad);
		
	}
	
	
	//Mono
	public void Update () {
	
	

		

	}
	


}
