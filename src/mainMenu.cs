[System.Serializable]
public class mainMenu : UnityEngine.MonoBehaviour {
	public UnityEngine.GUISkin guiSkin;	// define the custom GUI skin
	
	//----public variables
	public bool shadows;
	public float screenDPI;
	public int screenWidth;															//gui width
	public int screenHeight;															//gui height
	public int levelToLoad = 0;															//level to load
	public int pixelLightCount;
	public int textureQuality = 3;
	public int anisotropicFiltering;
	public int antiAliasing;
	public int lightTypeShadow;
	public int shadowResolution;
	public int softParticles;
	public int shadowProjection = 2;
	public int shadowCascades;
	public float shadowDistance = 20;
	public int blendWeights = 2;
	public int vSyncCount;
	public int cameraDrawDistance = 20;
	public int renderingPath;
	public int hdr;
	public int bloom;
	public int disableNormalMaps;
	public int languageIndex;
	public int PCshader;
	public int fog;
	public bool optionsON;
	public bool isPirated;
  
	/// <summary>
	/// Loading in Awake puts the stored values in the fields and QualitySettings before the first
	/// OnGUI draws the sliders from them.
	/// </summary>
	public void Awake () {
		StartCoroutine( "fcLoadQualitySetting" );
	}
	
 	public void Start () {
		//----------get device information
		screenWidth = UnityEngine.Screen.width;
		screenHeight = UnityEngine.Screen.height;	
		screenDPI = UnityEngine.Screen.dpi;
		shadows = UnityEngine.SystemInfo.supportsShadows;
 	}
 	
 	public void Update () {

 	}
 	
 	public void OnGUI () {
		// Sliders, live application and both buttons exist only while optionsON is true. While it
		// is false, none of this runs.
		if(optionsON==true){
 		UnityEngine.GUI.skin = guiSkin;
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,10,200,30),"Pixel light Count:" + UnityEngine.QualitySettings.pixelLightCount);
		// The cast truncates the slider's float, so the top value is reached only at the very end.
		// For example, 3.9 becomes 3. The same applies to every int slider below.
		pixelLightCount = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 25, 200, 30), pixelLightCount, 0f, 4f));
		UnityEngine.QualitySettings.pixelLightCount = pixelLightCount;
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,40,300,30),"Texture quality:" + UnityEngine.QualitySettings.masterTextureLimit + " (0-fullres 3-eightres)");
		// The minimum and maximum are swapped, so the left end of the slider is 3 and the right
		// end is 0. masterTextureLimit 0 is full resolution, and each step halves the texture
		// size.
		textureQuality = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 55, 200, 30), textureQuality, 3f, 0f));
		UnityEngine.QualitySettings.masterTextureLimit = textureQuality;
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,70,200,30),"Anisotropic Filtering:" + UnityEngine.QualitySettings.anisotropicFiltering);
		anisotropicFiltering = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 85, 200, 30), anisotropicFiltering, 0f, 2f));
		 // Slider value 0 means Disable, 1 means Enable, and anything else means ForceEnable. The
		 // same mapping is repeated in fcSetQualitySetting.
		 if(anisotropicFiltering==0)UnityEngine.QualitySettings.anisotropicFiltering = UnityEngine.AnisotropicFiltering.Disable;
		 else if(anisotropicFiltering==1)UnityEngine.QualitySettings.anisotropicFiltering = UnityEngine.AnisotropicFiltering.Enable;
		 else UnityEngine.QualitySettings.anisotropicFiltering = UnityEngine.AnisotropicFiltering.ForceEnable;
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,100,300,30),"Anti Aliasing:" + UnityEngine.QualitySettings.antiAliasing);
		antiAliasing = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 115, 200, 30), antiAliasing, 0f, 8f));
		UnityEngine.QualitySettings.antiAliasing = antiAliasing;
		
		// The shadow type and resolution sliders only change the field here. Resolution takes
		// effect through the quality level when the settings are applied.
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,130,300,30),"Shadow Type :" + lightTypeShadow + " (0 none 1 hard 2 soft)");
		lightTypeShadow = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 145, 200, 30), lightTypeShadow, 0f, 2f));
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,160,300,30),"Shadow Resolution :" + shadowResolution+ " (0 low 1 medium 2 high)");
		shadowResolution = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 175, 200, 30), shadowResolution, 0f, 2f));
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,190,300,30),"Shadow projection:" + UnityEngine.QualitySettings.shadowProjection);
		shadowProjection = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 205, 200, 30), shadowProjection, 0f, 1f));
		 // Value 0 means CloseFit. Any other value means StableFit.
		 if(shadowProjection==0)UnityEngine.QualitySettings.shadowProjection = UnityEngine.ShadowProjection.CloseFit;
		 else UnityEngine.QualitySettings.shadowProjection = UnityEngine.ShadowProjection.StableFit;
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,220,300,30),"Shadow cascades:" + UnityEngine.QualitySettings.shadowCascades);
		shadowCascades = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 235, 200, 30), shadowCascades, 0f, 4f));
		UnityEngine.QualitySettings.shadowCascades = shadowCascades;
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,250,300,30),"Shadow distance:" + UnityEngine.QualitySettings.shadowDistance);
		shadowDistance = UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 265, 200, 30), shadowDistance, 20f, 250f);
		UnityEngine.QualitySettings.shadowDistance = shadowDistance;
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,280,300,30),"Blend Weights:" + UnityEngine.QualitySettings.blendWeights);
		blendWeights = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 295, 200, 30), blendWeights, 0f, 2f));
		// Value 0 is one bone, 1 is two bones, and anything else is four bones.
		if(blendWeights==0)UnityEngine.QualitySettings.blendWeights = UnityEngine.BlendWeights.OneBone;
		else if(blendWeights==1)UnityEngine.QualitySettings.blendWeights = UnityEngine.BlendWeights.TwoBones;
		else UnityEngine.QualitySettings.blendWeights = UnityEngine.BlendWeights.FourBones;
		
		// 0 turns vSync off, 1 waits for every vertical blank, and 2 waits for every second one.
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,310,300,30),"vSyncCount:" + UnityEngine.QualitySettings.vSyncCount + " No,EveryVBlank,EverySecond");
		vSyncCount = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 325, 200, 30), vSyncCount, 0f, 2f));
		UnityEngine.QualitySettings.vSyncCount = vSyncCount;
		
		// Draw distance, HDR, bloom, normal maps, PC shaders and fog are only stored from this
		// menu. Nothing in this class applies them.
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,340,300,30),"Camera Draw Distance:" + cameraDrawDistance);
		cameraDrawDistance = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 355, 200, 30), cameraDrawDistance, 20f, 500f));
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,370,300,30),"HDR:" + hdr + "(0 false,1 true)");
		hdr = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 385, 200, 30), hdr, 0f, 1f));
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,400,300,30),"Bloom:" + bloom + "(0 false,1 true)");
		bloom = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 415, 200, 30), bloom, 0f, 1f));
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(10,430,300,30),"Normal maps: " + disableNormalMaps + " (0 false,1 true)");
		disableNormalMaps = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(10, 445, 200, 30), disableNormalMaps, 0f, 1f));
		
		// These sliders form a second column that starts at half the current screen width.
		UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width/2,40,300,30),"PC shaders:" + PCshader + "(0-false,1-true)");
		PCshader = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(UnityEngine.Screen.width/2, 55, 200, 30), PCshader, 0f, 1f));
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width/2,70,300,30),"Fog:" + fog + "(0-false,1-true)");
		fog = (int)(UnityEngine.GUI.HorizontalSlider (new UnityEngine.Rect(UnityEngine.Screen.width/2, 85, 200, 30), fog, 0f, 1f));
		
		
		//----------GET ALL QUALITIY NAMES
		var i = UnityEngine.QualitySettings.names;
		
		
		//----------main menu buttons
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(250, 0, screenWidth/10, screenWidth/10), "Play")) {
			StartCoroutine( "fcSaveQualitySettings" );
			// The level index is stored under its own key, separate from the quality keys.
			levelToLoad = 1;
			UnityEngine.PlayerPrefs.SetInt ("levelToLoadData", levelToLoad);	
		}		
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(250, screenWidth/10, screenWidth/10, screenWidth/10), "DELETE DATA" )) {
			// This removes every stored key, the saved level included. The next load falls back to
			// the defaults in fcLoadQualitySetting.
			UnityEngine.PlayerPrefs.DeleteAll();	
		}	
		
	}
	}
	
	//----------Save all quality settings
	public System.Collections.IEnumerator fcSaveQualitySettings () {
		// The values go live before they are stored, so the saved set matches what the player last
		// saw.
		yield return StartCoroutine( "fcSetQualitySetting" );
		
		//call save functions
		
		UnityEngine.PlayerPrefs.SetInt ("shadowResolutionData", shadowResolution);
		UnityEngine.PlayerPrefs.SetInt ("pixelLightCountData", pixelLightCount);
		UnityEngine.PlayerPrefs.SetInt ("textureQualityData", textureQuality);
		UnityEngine.PlayerPrefs.SetInt ("lightTypeShadowData", lightTypeShadow);
		UnityEngine.PlayerPrefs.SetInt ("anisotropicFilteringData", anisotropicFiltering);
		UnityEngine.PlayerPrefs.SetInt ("antiAliasingData", antiAliasing);
		// softParticles has no slider either. It round-trips from storage with a default of 0.
		UnityEngine.PlayerPrefs.SetInt ("softParticlesData", softParticles);
		UnityEngine.PlayerPrefs.SetInt ("shadowProjectionData", shadowProjection); 
		UnityEngine.PlayerPrefs.SetInt ("shadowCascadesData", shadowCascades);
		// The float distance is stored as an int and truncates. For example, 137.6 is saved as 137
		// and reloads as 137.
		UnityEngine.PlayerPrefs.SetInt ("shadowDistanceData", (int)shadowDistance);
		UnityEngine.PlayerPrefs.SetInt ("blendWeightsData", blendWeights);
		UnityEngine.PlayerPrefs.SetInt ("vSyncCountData", vSyncCount);
		UnityEngine.PlayerPrefs.SetInt ("cameraDrawDistanceData", cameraDrawDistance);
		UnityEngine.PlayerPrefs.SetInt ("hdrData", hdr);
		UnityEngine.PlayerPrefs.SetInt ("bloomData", bloom);
		UnityEngine.PlayerPrefs.SetInt ("disableNormalMapsData", disableNormalMaps);
		// languageIndex has no slider here, so it is saved back unchanged from what was loaded.
		UnityEngine.PlayerPrefs.SetInt ("languageIndexData", languageIndex);
		UnityEngine.PlayerPrefs.SetInt ("PCshaderData", PCshader);
		UnityEngine.PlayerPrefs.SetInt ("fogData", fog);
		// The loading scene opens only after all keys have been written.
		if(!isPirated){
			UnityEngine.Application.LoadLevel ("loadingScreen");
		}
		
		
	}
	
	//----------Load all quality settings
	public System.Collections.IEnumerator fcLoadQualitySetting () {
		// Each default is used only when the key is missing, for example on first run or after
		// DELETE DATA.
		lightTypeShadow = UnityEngine.PlayerPrefs.GetInt ("lightTypeShadowData", 2);
		shadowResolution = UnityEngine.PlayerPrefs.GetInt ("shadowResolutionData", 1);
		pixelLightCount = UnityEngine.PlayerPrefs.GetInt ("pixelLightCountData", 1);
		textureQuality = UnityEngine.PlayerPrefs.GetInt ("textureQualityData", 0);
		anisotropicFiltering = UnityEngine.PlayerPrefs.GetInt ("anisotropicFilteringData", 0);
		antiAliasing = UnityEngine.PlayerPrefs.GetInt ("antiAliasingData", 0);
		softParticles = UnityEngine.PlayerPrefs.GetInt ("softParticlesData", 0);
		shadowProjection = UnityEngine.PlayerPrefs.GetInt ("shadowProjectionData", 1); 
		shadowCascades = UnityEngine.PlayerPrefs.GetInt ("shadowCascadesData", 2);
		// The default of 20 equals the slider minimum, so a fresh install starts at the shortest
		// shadow range.
		shadowDistance = UnityEngine.PlayerPrefs.GetInt ("shadowDistanceData", 20);
		blendWeights = UnityEngine.PlayerPrefs.GetInt ("blendWeightsData", 2);
		vSyncCount = UnityEngine.PlayerPrefs.GetInt ("vSyncCountData", 0);
		cameraDrawDistance = UnityEngine.PlayerPrefs.GetInt ("cameraDrawDistanceData", 100);
		hdr = UnityEngine.PlayerPrefs.GetInt ("hdrData", 1);
		bloom = UnityEngine.PlayerPrefs.GetInt ("bloomData", 0);
		disableNormalMaps = UnityEngine.PlayerPrefs.GetInt ("disableNormalMapsData", 0);
		languageIndex = UnityEngine.PlayerPrefs.GetInt ("languageIndexData", 1);
		PCshader = UnityEngine.PlayerPrefs.GetInt ("PCshaderData", 0);
		fog = UnityEngine.PlayerPrefs.GetInt ("fogData", 0);

		yield return StartCoroutine( "fcSetQualitySetting" );
	}
	
	//----------Set all quality settings
	public void fcSetQualitySetting () {
		
		// shadowResolution picks the whole quality level (0, 1 or 2), and SetQualityLevel resets
		// every quality setting to that level's values. It has to run first so the individual
		// overrides below win.
		if(shadowResolution==0)			
			UnityEngine.QualitySettings.SetQualityLevel(0, true);
		if(shadowResolution==1)
			UnityEngine.QualitySettings.SetQualityLevel(1, true);
		if(shadowResolution==2)
			UnityEngine.QualitySettings.SetQualityLevel(2, true);
		
		if(anisotropicFiltering==0)UnityEngine.QualitySettings.anisotropicFiltering = UnityEngine.AnisotropicFiltering.Disable;
		else if(anisotropicFiltering==1)UnityEngine.QualitySettings.anisotropicFiltering = UnityEngine.AnisotropicFiltering.Enable;
		else UnityEngine.QualitySettings.anisotropicFiltering = UnityEngine.AnisotropicFiltering.ForceEnable;
		
		UnityEngine.QualitySettings.pixelLightCount = pixelLightCount;
		UnityEngine.QualitySettings.masterTextureLimit = textureQuality;
		UnityEngine.QualitySettings.antiAliasing = antiAliasing;
		if(shadowProjection==0)UnityEngine.QualitySettings.shadowProjection = UnityEngine.ShadowProjection.CloseFit;
		else UnityEngine.QualitySettings.shadowProjection = UnityEngine.ShadowProjection.StableFit;
		
		UnityEngine.QualitySettings.shadowCascades = shadowCascades;
		UnityEngine.QualitySettings.shadowDistance = shadowDistance;
		if(blendWeights==0)UnityEngine.QualitySettings.blendWeights = UnityEngine.BlendWeights.OneBone;
		else if(blendWeights==1)UnityEngine.QualitySettings.blendWeights = UnityEngine.BlendWeights.TwoBones;
		else UnityEngine.QualitySettings.blendWeights = UnityEngine.BlendWeights.FourBones;
		UnityEngine.QualitySettings.vSyncCount = vSyncCount;
		
		
	}

	
}
