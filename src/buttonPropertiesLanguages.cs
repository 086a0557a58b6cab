/*
 * Sizes and places one of two language-choice buttons on this object's GUITexture from the screen
 * DPI, and loads its picture from Resources. Awake caches the GUITexture and reads the stored
 * language index. Start records the screen size and DPI before calling setButton, which needs
 * both. The object's name decides the layout, and any other name changes nothing on screen.
 */
using UnityEngine;

[System.Serializable]
public class buttonPropertiesLanguages : MonoBehaviour
{

	public int buttonWidth;
	public int buttonHeight;
	public int buttonPositionX;
	public int buttonPosotionY;

	public int screenWidth;
	public int screenHeight;
	public float screenDPI;

	public GUITexture guiTex;

	public string pathTexture= "";
	public int languageIndex = 1;

	public int butLoadGame;

	public string languageSwitch;
	// Use this for initialization
	public void Awake ()
	{
		languageIndex = PlayerPrefs.GetInt ("languageIndexData", 1);

		guiTex=(GUITexture)gameObject.GetComponent (typeof(GUITexture));



	}

	public void Start ()
	{

		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		screenDPI = Screen.dpi;
				
		// Screen.dpi is 0 when the platform cannot report it; without this fallback every button
		// size below would be 0.
		if (screenDPI == 0)
			screenDPI = 130;

		setButton ();
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}


	public void setButton ()
	{
		// At 130 DPI: width 104, height 52, and butLoadGame (int)(104*0.9f) = 93.
		buttonWidth = (int)(screenDPI * 0.8f);
		buttonHeight = buttonWidth / 2;


		butLoadGame = (int)(buttonWidth * 0.9f);

	

			
		// english
			if (gameObject.name == "languageSelectEnglish") 
			{
				// Rect is a struct, so the inset is copied, edited and assigned back; editing
				// guiTex.pixelInset fields directly would change nothing.
				Rect inset = guiTex.pixelInset;
				inset.width = butLoadGame;
				inset.height = butLoadGame;
				// The right edge sits on the screen centre; at width 1280 and side 93, x = 547.
				inset.x = (screenWidth / 2) - (butLoadGame);
				inset.y = (screenHeight / 2);
				guiTex.pixelInset = inset;
				pathTexture = "textMenu/" + "languageSelectEnglish";
				guiTex.texture = (Texture)Resources.Load (pathTexture);

		}
			
			// check its czs
			if (gameObject.name == "languageSelectCzech") {
				Rect inset = guiTex.pixelInset;
				inset.width = butLoadGame;
				inset.height = butLoadGame;
				// The Czech button starts 5 pixels right of centre, leaving a gap after the
				// English one.
				inset.x = (screenWidth / 2)+5;
				inset.y = (screenHeight / 2);
				guiTex.pixelInset = inset;
				pathTexture = "textMenu/" + "languageSelectCzech";
				guiTex.texture = (Texture)Resources.Load (pathTexture);
			}
			
			
			
	
			
	
		
		
		
	}

		
}
