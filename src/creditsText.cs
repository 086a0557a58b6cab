/*
 * Sets the credits GUIText to English or Czech from selectLanguage.fcGetLanguage; gText must be
 * assigned before fcSetCreditsLanguage runs.
 */
using UnityEngine;

[System.Serializable]
public class creditsText : MonoBehaviour
{
	public GUIText gText;
	public string languageSwitch;


	// Use this for initialization
	public void Start ()
	{
	
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}

	public void Awake ()
	{
	
	}

	public void fcSetCreditsLanguage ()
	{
		languageSwitch = selectLanguage.fcGetLanguage ();

	
		// Any code other than en or cz leaves the text unchanged.
		if (languageSwitch == "en")
			gText.text = "Developed by Sollerel" + "\n" + "www.sollerel.example";
		else if (languageSwitch == "cz")
			gText.text = "Vyrobilo Sollerel" + "\n" + "www.sollerel.example";
		
	}
}
