/*
 * Maps the saved languageIndexData to a language code: 1 gives "cz", while 0, any other value or a
 * missing key give "en". Both results are also kept in static fields.
 */
using UnityEngine;

public static class selectLanguage
{
	[System.NonSerialized]
	public static int languageIndex = 0;
	[System.NonSerialized]
	public static string languageSwitch;
	
	public static string fcGetLanguage(){
		languageIndex= PlayerPrefs.GetInt("languageIndexData", 0);
		
		if(languageIndex == 0) // english
		{
			languageSwitch = "en";
		}
		else if(languageIndex == 1) // cz
		{
			languageSwitch = "cz";
		}
		else
		{
			languageSwitch = "en";
		}
		
		return languageSwitch;
	}
}
