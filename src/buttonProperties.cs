/*
 * Sizes, positions and textures one menu GUITexture according to the name of the GameObject it
 * sits on, with sizes scaled from the screen DPI. Awake caches the GUITexture and the saved
 * continue flag. Start derives button sizes from Screen.dpi and then calls setButton, which loads
 * the language texture for the object's name and matches the name against a chain of cases to set
 * pixelInset, swap textures, or hand yes/no hit rectangles to mainMenuGUI.mmg or ingameMenu.im.
 * fcChangeButton reads mute, volume, sensitivity and difficulty from mainMenuGUI.mmg. fcReflesh
 * re-runs setButton with the current language, reusing the sizes cached at Start.
 */
using UnityEngine;

[System.Serializable]
public class buttonProperties : MonoBehaviour
{
	/// <summary>
	/// Derived in fcGUIResolution as 0.8 of the DPI. Every case in setButton builds on it and on
	/// buttonHeight, so both stay zero until Start has run.
	/// </summary>
	public int buttonWidth;
	public int buttonHeight;
	public int buttonPositionX;
	public int buttonPosotionY;
	public int screenWidth;
	public int screenHeight;
	public float screenDPI;
	/// <summary>
	/// Cached in Awake from the same GameObject. Every method here writes to it, so the object must
	/// carry a GUITexture component.
	/// </summary>
	public GUITexture guiTex;
	
	/// <summary>
	/// Hit areas for the left and right halves of a modal yes/no window. They are rebuilt in
	/// setButton and passed to the owning menu script.
	/// </summary>
	public Rect rectYES;
	public Rect rectNO;
	
 	/// <summary>
 	/// Last texture resource path built. fcChangeButton can reuse it when the difficulty value
 	/// matches none of its cases.
 	/// </summary>
 	public string pathTexture;
	/// <summary>
	/// Side length of the square save-slot and language-select buttons. For example, with
	/// buttonWidth 104 it is (int)93.6 = 93.
	/// </summary>
	public int butLoadGame;
	/// <summary>
	/// Language value that is spliced twice into localized paths, as folder and suffix. It is
	/// refreshed from selectLanguage before each texture load.
	/// </summary>
	public string languageSwitch;
	
	/// <summary>
	/// Static handle to the most recently awakened instance. With several buttons in a scene, only
	/// the last Awake is kept here.
	/// </summary>
	public static buttonProperties bp;
	/// <summary>
	/// 1 shows and positions the continue button; 0 blanks its texture. It is read once in Awake,
	/// so a later change to the stored value is not seen until the next Awake.
	/// </summary>
	public int showContinue;
	
	public virtual void Awake()   
	{
		bp = this;	
		guiTex = (GUITexture)this.gameObject.GetComponent(typeof(GUITexture));
		// The default of 0 keeps the continue button hidden when the key has never been saved.
		showContinue = PlayerPrefs.GetInt("showContinueData", 0);
	}


	public virtual void OnEnable()
	{	
		languageSwitch= selectLanguage.fcGetLanguage();
	}

	
	public virtual void fcGUIResolution()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		screenDPI = Screen.dpi;
		// Screen.dpi reports 0 when the platform cannot tell. 130 keeps buttons from collapsing to
		// zero size, giving buttonWidth (int)(130*0.8) = 104 and buttonHeight 52.
		if (screenDPI==0) 
		{
			screenDPI =130;
		}

		buttonWidth = (int)(screenDPI * 0.8f);  
		// Integer division truncates, so an odd width loses half a pixel. For example, 105 gives
		// 52.
		buttonHeight = buttonWidth/2;
	}
	
	// initializing end paths for language texture
	public virtual void Start()  //volá se první při startu scény, po metodě Awake jako druhá
	{		
		// Sizes must exist before butLoadGame is derived from them and before setButton lays
		// anything out.
		fcGUIResolution();
		
		butLoadGame = (int)(buttonWidth*0.9f);

		languageSwitch= selectLanguage.fcGetLanguage();
		this.setButton();
	}
	
	public virtual void Update()  
	{
	}
	
	// resolution support for GUITexture size/position setup
	public virtual void setButton()  
	{
		languageSwitch= selectLanguage.fcGetLanguage();
		// The name-based localized texture is loaded first, so the cases below only need to set
		// the layout or override that texture with a shared one.
		this.loadLanguageGUITexture();
		// Each name in this chain matches at most one case. A name with no case keeps its existing
		// inset and gets only the localized texture.
		if (this.gameObject.name=="back")
		{
        	// general back button
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			// Anchored to the right edge, with a margin of a fifth of the width. With screenWidth
			// 1280 and width 104: x = 1280 - 104 - 20 = 1156, and y = 20.
			inset.x = screenWidth- buttonWidth -buttonWidth/5;
			inset.y = buttonWidth/5;
			guiTex.pixelInset = inset;
		}	
		else if (this.gameObject.name=="play")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			// The main column's x is a quarter of the screen height, not of its width. The column
			// is stacked around screenHeight/2 with 5-pixel gaps; with height 800 and button
			// height 52, play sits at y 457, options at 400, credits at 343 and quitGame at 286.
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 + buttonHeight +5;
			guiTex.pixelInset = inset;
			
		}
		else if (this.gameObject.name=="options")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2;
			guiTex.pixelInset = inset;
			
		}		
		else if (this.gameObject.name=="credits")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 - buttonHeight -5;
			guiTex.pixelInset = inset;
			
		}
		else if (this.gameObject.name=="quitGame")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 - buttonHeight -5 - buttonHeight -5;		
			guiTex.pixelInset = inset;
		}
		else if (this.gameObject.name=="continue")	{					
			// When showContinue is 0, the inset is left unchanged and loadLanguageGUITexture has
			// already nulled the texture.
			if (showContinue==1)
			{
				Rect inset = guiTex.pixelInset;
				inset.width = buttonWidth;
				inset.height = buttonHeight;
				inset.x = screenHeight/4;
				inset.y = screenHeight/2 + buttonHeight +5;
				guiTex.pixelInset = inset;
			}						
		}
		else if (this.gameObject.name=="newGame")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2;
			guiTex.pixelInset = inset;
		}		
		else if (this.gameObject.name=="loadGame")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 - buttonHeight -5;		
			guiTex.pixelInset = inset;
		}
		
		else if (this.gameObject.name=="modalNewGame")
		{
			Rect inset = guiTex.pixelInset;
			// The modal is double the button size and centred on screen. With 1280x800 and 104x52,
			// the inset is 208x104 at (536, 348).
			inset.width = buttonWidth*2;
			inset.height = buttonHeight*2;
			inset.x = screenWidth/2 - buttonWidth;
			inset.y = screenHeight/2 - buttonHeight;
			guiTex.pixelInset = inset;
			// YES covers the left button-sized cell starting at the inset's origin, and NO covers
			// the cell one buttonWidth to the right. Both rectangles are read back from the inset
			// just assigned.
			rectYES = new Rect(guiTex.pixelInset.x,guiTex.pixelInset.y, buttonWidth, buttonHeight);
			rectNO =new Rect(guiTex.pixelInset.x+buttonWidth , guiTex.pixelInset.y, buttonWidth, buttonHeight);
			// mainMenuGUI.mmg must already be set, or this call fails. The modalQuitGame case
			// below depends on it the same way.
			mainMenuGUI.mmg.setModalWinYesNo(rectYES,rectNO);
			
		}
		else if (this.gameObject.name=="modalQuitGame")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth*2;
			inset.height = buttonHeight*2;
			inset.x = screenWidth/2 - buttonWidth;
			inset.y = screenHeight/2 - buttonHeight;
			guiTex.pixelInset = inset;
			rectYES = new Rect(guiTex.pixelInset.x,guiTex.pixelInset.y, buttonWidth, buttonHeight);
			rectNO =new Rect(guiTex.pixelInset.x+buttonWidth , guiTex.pixelInset.y, buttonWidth, buttonHeight);
			mainMenuGUI.mmg.setModalWinYesNo(rectYES,rectNO);
		}
		
		else if (this.gameObject.name=="continueIngame")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 + 5;
			guiTex.pixelInset = inset;
		}
		else if (this.gameObject.name=="mainMenu")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 - buttonHeight;
			guiTex.pixelInset = inset;
		}		
		else if (this.gameObject.name=="goToMainMenu")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth*2;
			inset.height = buttonHeight*2;
			inset.x = screenWidth/2 - buttonWidth;
			inset.y = screenHeight/2 - buttonHeight;
			guiTex.pixelInset = inset;
			rectYES = new Rect(guiTex.pixelInset.x,guiTex.pixelInset.y, buttonWidth, buttonHeight);
			rectNO =new Rect(guiTex.pixelInset.x+buttonWidth , guiTex.pixelInset.y, buttonWidth, buttonHeight);
			// The in-game modal reports to ingameMenu.im instead of the main menu.
			ingameMenu.im.setModalWinYesNo(rectYES,rectNO);
		}	
		
		// save/load   browsing
			
		else if (this.gameObject.name=="loadGame1")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			// The four slots sit in a row centred on screenWidth/2 with 5-pixel gaps. With width
			// 1280 and side 93, their x values are 444, 542, 640 and 738, so each slot ends 5
			// pixels before the next one starts.
			inset.x = screenWidth/2 - butLoadGame*2 - 5 -5;
			inset.y = screenHeight/2 -butLoadGame/2 ;
			guiTex.pixelInset = inset;
			
			// This rebuilds the same path loadLanguageGUITexture already used for this name.
			pathTexture ="textMenu/" +languageSwitch+ "/" + this.gameObject.name + "_"+languageSwitch;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		else if (this.gameObject.name=="loadGame2")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2 - butLoadGame*1 - 5;
			inset.y = screenHeight/2 -butLoadGame/2 ;
			guiTex.pixelInset = inset;
			
			pathTexture ="textMenu/" +languageSwitch+ "/" + this.gameObject.name + "_"+languageSwitch;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		else if (this.gameObject.name=="loadGame3")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2;
			inset.y = screenHeight/2 -butLoadGame/2 ;
			guiTex.pixelInset = inset;
			
			pathTexture ="textMenu/" +languageSwitch+ "/" + this.gameObject.name + "_"+languageSwitch;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
			
		}
		else if (this.gameObject.name=="loadGame4")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2 + butLoadGame +5;
			inset.y = screenHeight/2 -butLoadGame/2 ;
			guiTex.pixelInset = inset;
			
			pathTexture ="textMenu/" +languageSwitch+ "/" + this.gameObject.name + "_"+languageSwitch;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		
		else if (this.gameObject.name=="emptyLoad1")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2 - butLoadGame*2 - 5 -5;
			inset.y = screenHeight/2 -butLoadGame/2 ;
			guiTex.pixelInset = inset;
			
			// All four empty slots share a single localized emptyLoad texture. It replaces the
			// per-name texture loaded at the start of setButton.
			pathTexture ="textMenu/" +languageSwitch+ "/" + "emptyLoad" + "_"+languageSwitch;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		else if (this.gameObject.name=="emptyLoad2")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2 - butLoadGame*1 - 5;
			inset.y = screenHeight/2 -butLoadGame/2 ;
			guiTex.pixelInset = inset;
			
			pathTexture ="textMenu/" +languageSwitch+ "/" + "emptyLoad" + "_"+languageSwitch;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		else if (this.gameObject.name=="emptyLoad3")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2;
			inset.y = screenHeight/2 -butLoadGame/2 ;
			guiTex.pixelInset = inset;
			
			pathTexture ="textMenu/" +languageSwitch+ "/" + "emptyLoad" + "_"+languageSwitch;
			
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		else if (this.gameObject.name=="emptyLoad4")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2 + butLoadGame +5;
			inset.y = screenHeight/2 -butLoadGame/2 ;
			guiTex.pixelInset = inset;
			
			pathTexture ="textMenu/" +languageSwitch+ "/" + "emptyLoad" + "_"+languageSwitch;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		
		// language
		else if (this.gameObject.name=="language")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 + buttonHeight +5;
			guiTex.pixelInset = inset;
		}
		else if (this.gameObject.name=="languageSelectEnglish")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2-butLoadGame;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			
			// The language-choice images are loaded from textMenu directly, without a language
			// folder, so they look the same whatever language is current.
			pathTexture ="textMenu/" + "languageSelectEnglish";
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}	
		else if (this.gameObject.name=="languageSelectCzech")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = butLoadGame;
			inset.height = butLoadGame;
			inset.x = screenWidth/2+5;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			
			pathTexture ="textMenu/" + "languageSelectCzech";
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}			
		
		// audio/video
		else if (this.gameObject.name=="audio")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
		}
		else if (this.gameObject.name=="mute")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
		}
		else if (this.gameObject.name=="volume")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 - buttonHeight -5;
			guiTex.pixelInset = inset;
		}	
		
		else if (this.gameObject.name=="muteOnOff")
		{
			Rect inset = guiTex.pixelInset;
			// The toggle is a square of buttonHeight sitting right after the label column. Its
			// on/off image comes from fcChangeButton.
			inset.width = buttonHeight;
			inset.height = buttonHeight;
			inset.x = screenHeight/4+buttonWidth;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			fcChangeButton();
		}
		else if (this.gameObject.name=="volumeDecrese")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonHeight;
			inset.height = buttonHeight;
			inset.x = screenHeight/4+buttonWidth;
			inset.y = screenHeight/2 - buttonHeight -5;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" + "decrease" ;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		else if (this.gameObject.name=="volumeBar")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			// The bar starts after the decrease square and is laid out at its full buttonWidth
			// before fcChangeButton shrinks it. volumeIncrease's x assumes that full width, so it
			// stays fixed as the bar changes.
			inset.x = screenHeight/4+buttonWidth+buttonHeight;
			inset.y = screenHeight/2 - buttonHeight -5;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" + "bar" ;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
			fcChangeButton();
		}
		else if (this.gameObject.name=="volumeIncrease")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonHeight;
			inset.height = buttonHeight;
			inset.x = screenHeight/4+buttonWidth+buttonHeight+buttonWidth;
			inset.y = screenHeight/2 - buttonHeight -5;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" + "increase" ;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}		
		
		else if (this.gameObject.name=="video")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 - buttonHeight -5;
			guiTex.pixelInset = inset;
		}
		else if (this.gameObject.name=="controls")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 - buttonHeight*2 -5 -5;
			guiTex.pixelInset = inset;
		}
		else if (this.gameObject.name=="difficulty")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			// Offset by 1.5 widths plus 5 and placed one row above the selector row. That places
			// it over the difficultyLevel label.
			inset.x = screenHeight/4 +buttonWidth+ buttonWidth/2+5;
			inset.y = screenHeight/2 + buttonHeight +5 ;
			guiTex.pixelInset = inset;
		}	
		
		else if (this.gameObject.name=="difficultyInPage")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" +languageSwitch+ "/" + "difficulty" + "_"+languageSwitch;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}	
		else if (this.gameObject.name=="difficultyRight")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth/2;
			inset.height = buttonHeight;
			// Left arrow, level label and right arrow are contiguous. With column x 200 and width
			// 104, they start at x 304, 356 and 460.
			inset.x = screenHeight/4 +buttonWidth+ buttonWidth/2+ buttonWidth;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" + "selectRight";
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}	
		else if (this.gameObject.name=="difficultyLeft")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth/2;
			inset.height = buttonHeight;
			inset.x = screenHeight/4 +buttonWidth;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" +  "selectLeft";
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}	
		else if (this.gameObject.name=="difficultyLevel")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4 +buttonWidth+ buttonWidth/2;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			fcChangeButton();
		}	
		else if (this.gameObject.name=="sensitivity")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
		}
		
		else if (this.gameObject.name=="sensitivityDecrese")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonHeight;
			inset.height = buttonHeight;
			inset.x = screenHeight/4+buttonWidth;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" + "decrease" ;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		else if (this.gameObject.name=="sensitivityBar")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonWidth;
			inset.height = buttonHeight;
			inset.x = screenHeight/4+buttonWidth+buttonHeight;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" + "bar" ;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
			fcChangeButton();
		}
		else if (this.gameObject.name=="sensitivityIncrease")
		{
			Rect inset = guiTex.pixelInset;
			inset.width = buttonHeight;
			inset.height = buttonHeight;
			inset.x = screenHeight/4+buttonWidth+buttonHeight+buttonWidth;
			inset.y = screenHeight/2 ;
			guiTex.pixelInset = inset;
			pathTexture ="textMenu/" + "increase" ;
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		// Frees textures that are no longer referenced after the loads above have replaced earlier
		// ones.
		Resources.UnloadUnusedAssets();
		// The body is empty, so this call currently changes nothing.
		fcLoadVideoButtons();
			
	}
	
	// loading textures -textMenu folder is keeping textures divided by languages
	public virtual void loadLanguageGUITexture()
	{
		string name = this.gameObject.name;
		// The pattern is textMenu/<language>/<object name>_<language>. If no resource matches,
		// Resources.Load returns null and the texture is cleared.
		pathTexture ="textMenu/" +languageSwitch+ "/" + name + "_"+languageSwitch;
		if (pathTexture!=null) guiTex.texture = (Texture) Resources.Load(pathTexture);
		if (this.gameObject.name=="continue")
		{
			// This keeps the continue button invisible until the saved flag is 1.
			if (showContinue ==0) guiTex.texture=null;
		}
		Resources.UnloadUnusedAssets();
	}
	
	// on and off for mute button 
	public virtual void fcChangeButton()
	{
		// The language is re-read so the difficulty label follows a language change.
		languageSwitch= selectLanguage.fcGetLanguage();
		if (this.gameObject.name=="muteOnOff")
		{
			// A mute value of 0 shows the markOff image; any other value shows markOn.
			if (mainMenuGUI.mmg.mute==0) 
			pathTexture ="textMenu/" + "markOff" ;
			else pathTexture="textMenu/"+"markOn";
			guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
		if (this.gameObject.name=="volumeBar")
		{
			// The bar width is buttonWidth scaled by the volume. With width 104, a volume of 0.5
			// gives 52 pixels. The x position is left unchanged, so the bar shrinks toward its
			// left end.
			float barWidth = (buttonWidth * mainMenuGUI.mmg.volume);
			Rect inset = guiTex.pixelInset;
			inset.width = barWidth;
			guiTex.pixelInset = inset;
		}
		if (this.gameObject.name=="sensitivityBar")
		{
			float barWidth = (buttonWidth * mainMenuGUI.mmg.sensitivity);
			Rect inset = guiTex.pixelInset;
			inset.width = barWidth;
			guiTex.pixelInset = inset;
		}
		// Only difficulty values 0, 1 and 2 pick a label. Any other value reloads whatever
		// pathTexture last held, which after setButton is this object's own localized path.
		if (this.gameObject.name=="difficultyLevel")
		{
			if(mainMenuGUI.mmg.difficulty==0) pathTexture ="textMenu/" +languageSwitch+ "/" + "easy" + "_"+languageSwitch;
			if(mainMenuGUI.mmg.difficulty==1) pathTexture ="textMenu/" +languageSwitch+ "/" + "normal" + "_"+languageSwitch;
			if(mainMenuGUI.mmg.difficulty==2) pathTexture ="textMenu/" +languageSwitch+ "/" + "hard" + "_"+languageSwitch;
			if (pathTexture!=null) guiTex.texture = (Texture) Resources.Load(pathTexture);
		}
	}
	
	public virtual void fcLoadVideoButtons()
    {

    }
	
	//refresh
	public virtual void fcReflesh()
	{
		// Screen sizes are not recomputed here. Layout reuses the values cached at Start, and only
		// the language and textures are refreshed.
		languageSwitch= selectLanguage.fcGetLanguage();
		this.setButton();
	}
	public virtual void Main() {
	}
}
