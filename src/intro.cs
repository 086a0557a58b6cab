using UnityEngine;

/// <summary>
/// Localized intro slideshow. Each press of the continue button shows the next image, and the press
/// after the last image loads the loading screen.
/// </summary>
public class intro : MonoBehaviour {

	public int levelToLoad= 2;																											// level that will be loaded after intro images

	public string languageSwitch;																										// language switcher

	public int buttonWidth;
	public int buttonHeight;
	public int buttonPositionX;
	public int buttonPosotionY;
	public int screenWidth;
	public int screenHeight;
	public float screenDPI;
	
	public Vector3 inputPosition;
	public bool inputDown;
	public GUITexture continueBUtton;																									// continul button
	public GUITexture introGUI;																											// gui texture where intro photos are displayed
	public int introHeight;
	public int introWidth;
	public float pomer;
	
	public Texture[] introPhotos;																										// textures to show on image
	
	public int indexIntro;																												// index what photo to show
	
	public int platformType;																											// platform type
	
	public void Start () {
		// Time.timeScale carries over between scenes, so it is reset here.
		Time.timeScale = 1;
		platformType = selectPlatform.fcGetPlatform();																					// getter for platform type - mobile,pc,deivce with different resolution
		fcGUIResolution();
		languageSwitch = selectLanguage.fcGetLanguage();
	
		var continuePath = "textMenu/" + languageSwitch + "/" + "continue" + "_" + languageSwitch;												// continue image file
		if(continuePath != null)
			continueBUtton.texture = (Texture)Resources.Load(continuePath);
		
		// introPhotos needs at least 7 slots. Indices 0 to 6 are filled here and read by
		// fcChangeImage.
		introPhotos[0] = (Texture)Resources.Load("textMenu/" + languageSwitch +"/"+ "tut1" + "_" + languageSwitch );					// textures for intro
		introPhotos[1] = (Texture)Resources.Load("textMenu/" + languageSwitch +"/"+ "tut2" + "_" + languageSwitch );					// loading dynamicaly
		introPhotos[2] = (Texture)Resources.Load("textMenu/" + languageSwitch +"/"+ "intro1" + "_" + languageSwitch );
		introPhotos[3] = (Texture)Resources.Load("textMenu/" + languageSwitch +"/"+ "intro2" + "_" + languageSwitch );
		introPhotos[4] = (Texture)Resources.Load("textMenu/" + languageSwitch +"/"+ "intro3" + "_" + languageSwitch );
		introPhotos[5] = (Texture)Resources.Load("textMenu/" + languageSwitch +"/"+ "intro4" + "_" + languageSwitch );
		introPhotos[6] = (Texture)Resources.Load("textMenu/" + languageSwitch +"/"+ "intro5" + "_" + languageSwitch );
		
		// Runs fcLoad on this GameObject, so progress points to levelToLoad before any slide is
		// shown.
		transform.SendMessage("fcLoad");																								// save first progress made - load game button - level 1 index 2
		
		Rect continueInset = continueBUtton.pixelInset;
		continueInset.width					= buttonWidth;																// show contunie button
		continueInset.height 				= buttonHeight;
		// Right-aligned with a 5 px margin. For example, a 1280 px wide screen and a 104 px button
		// give x = 1171.
		continueInset.x 					= screenWidth-buttonWidth-5;
		continueInset.y 					= 5;
		continueBUtton.pixelInset = continueInset;
		
		// Values below 10 skip the two tutorial slides and start at intro1.
		if(platformType < 10)																											// mobile
			indexIntro = 2;																												// start showing photos from index 2
		
		fcChangeImage();
	}
	
	public void Update () {
		inputPosition = Input.mousePosition;
		inputDown = Input.GetButtonUp("Fire1");
		if(continueBUtton.HitTest(inputPosition) && inputDown == true ){
			fcPlayMenuClickSound();
			// 6 is the last filled index, so the press after it loads the next scene.
			if(indexIntro < 6){																											// change photo
				indexIntro += 1;
				fcChangeImage();
			}else
				fcLoadNext();																											// load next level after photos shown
		}
	}
	
	public void fcLoad () {
		PlayerPrefs.SetInt ("continuePlayData", 1);																						// load for continul button
		PlayerPrefs.SetInt ("showContinueData", 1);
		PlayerPrefs.SetInt("levelToLoadData", levelToLoad); 																			// next level
	}
	
	public void fcLoadNext () {
		fcPlayMenuClickSound();
		Application.LoadLevel("loadingScreen");																							// load level
	}
	
	public void fcGUIResolution()																										// calculate gui size
	{
		screenWidth			= Screen.width;
		screenHeight 		= Screen.height;
		screenDPI			= Screen.dpi;
		// Screen.dpi is 0 when unknown. The fallback of 130 gives a 104 x 52 button.
		if(screenDPI == 0)
			screenDPI= 130;
		buttonWidth 		= (int)(screenDPI*0.8f);
		buttonHeight 		= buttonWidth/2;
		
		Rect introInset = introGUI.pixelInset;
		introInset.y = buttonHeight+5;
		
		// The image is square and fills the height above the button. A 720 px high screen and a 52
		// px button give 663, centered at x = 640 - 331 = 309.
		introHeight = screenHeight-buttonHeight -5;
		introWidth = introHeight;
		introInset.width = introWidth;
		introInset.height = introHeight;
		introInset.x = screenWidth/2 - introWidth/2;
		introGUI.pixelInset = introInset;
	}

	public void fcPlayMenuClickSound() {
		if(!audio.isPlaying)
			audio.Play();
	}
	
	public void fcChangeImage(){
		introGUI.texture = introPhotos[indexIntro];																						// change texture
	}
}
