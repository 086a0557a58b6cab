/*
 * Shows an options panel of graphics sliders while optionsON is set, keeps the chosen values in
 * public fields, and stores them through PlayerPrefs. On Awake, fcLoadQualitySetting fills the
 * fields from PlayerPrefs, using a fixed default for each key that has no stored value, and then
 * asks StartCoroutine to run fcSetQualitySetting by name, which copies the fields into
 * QualitySettings. Each OnGUI pass redraws the sliders and writes several of them straight to
 * QualitySettings. The Play button starts fcSaveQualitySettings, which writes every field back
 * under its key and then loads the loadingScreen scene unless isPirated is set.
 */
using UnityEngine;
[System.Serializable]
public class mainMenu : MonoBehaviour {
	public GUISkin guiSkin;	// define the custom GUI skin
	
	//----public variables
	public bool shadows;
	public float screenDPI;
	public int screenWidth;															//gui width
	public int screenHeight;															//gui height
	/// <summary>
	/// Written to PlayerPrefs as levelToLoadData when Play is pressed; this file only ever sets it
	/// to 1.
	/// </summary>
	public int levelToLoad = 0;															//level to load
	/// <summary>
	/// Initializers such as 3, 2 and 20 below are replaced in Awake, because fcLoadQualitySetting
	/// runs synchronously up to its first yield and reads every key before that.
	/// </summary>
	public int pixelLightCount;
	/// <summary>
	/// Used as QualitySettings.masterTextureLimit, where 0 is full resolution and each step halves
	/// it, so 3 is one eighth.
	/// </summary>
	public int textureQuality = 3;
	public int anisotropicFiltering;
	public int antiAliasing;
	/// <summary>
	/// This field and cameraDrawDistance, hdr, bloom, disableNormalMaps, PCshader, fog,
	/// languageIndex and softParticles are saved and loaded here but never applied to
	/// QualitySettings by this file.
	/// </summary>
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
	/// <summary>
	/// Gates the whole OnGUI panel, including the Play and DELETE DATA buttons; this file never
	/// sets it.
	/// </summary>
	public bool optionsON;
	/// <summary>
	/// When true, fcSaveQualitySettings still writes every key but does not load the loadingScreen
	/// scene.
	/// </summary>
	public bool isPirated;
  
	public void Awake () {
		// Started in Awake so the stored values are in the fields before Start and the first
		// OnGUI.
		StartCoroutine( "fcLoadQualitySetting" );
	}
	
 	public void Start () {
		//----------get device information
		screenWidth = Screen.width;
		screenHeight = Screen.height;	
		screenDPI = Screen.dpi;
		shadows = SystemInfo.supportsShadows;
 	}
 	
 	public void Update () {

 	}
 	
 	public void OnGUI () {
		if(optionsON==true){
 		GUI.skin = guiSkin;
		
		// Each label reads its value before the slider below updates it, so a change shows on the
		// next GUI pass.
		GUI.Label(new Rect(10,10,200,30),"Pixel light Count:" + QualitySettings.pixelLightCount);
		// The cast truncates, e.g. 3.9 becomes 3, so the top value 4 is reached only at the right
		// end of the slider.
		pixelLightCount = (int)(GUI.HorizontalSlider (new Rect(10, 25, 200, 30), pixelLightCount, 0f, 4f));
		QualitySettings.pixelLightCount = pixelLightCount;
		
		GUI.Label(new Rect(10,40,300,30),"Texture quality:" + QualitySettings.masterTextureLimit + " (0-fullres 3-eightres)");
		// The range is passed as 3 to 0, the reverse order of the other sliders.
		textureQuality = (int)(GUI.HorizontalSlider (new Rect(10, 55, 200, 30), textureQuality, 3f, 0f));
		QualitySettings.masterTextureLimit = textureQuality;
		
		GUI.Label(new Rect(10,70,200,30),"Anisotropic Filtering:" + QualitySettings.anisotropicFiltering);
		anisotropicFiltering = (int)(GUI.HorizontalSlider (new Rect(10, 85, 200, 30), anisotropicFiltering, 0f, 2f));
		 // Maps 0 to Disable, 1 to Enable and 2 to ForceEnable; fcSetQualitySetting repeats this
		 // mapping, so both must change together.
		 if(anisotropicFiltering==0)QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		 else if(anisotropicFiltering==1)QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		 else QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		
		GUI.Label(new Rect(10,100,300,30),"Anti Aliasing:" + QualitySettings.antiAliasing);
		antiAliasing = (int)(GUI.HorizontalSlider (new Rect(10, 115, 200, 30), antiAliasing, 0f, 8f));
		QualitySettings.antiAliasing = antiAliasing;
		
		GUI.Label(new Rect(10,130,300,30),"Shadow Type :" + lightTypeShadow + " (0 none 1 hard 2 soft)");
		lightTypeShadow = (int)(GUI.HorizontalSlider (new Rect(10, 145, 200, 30), lightTypeShadow, 0f, 2f));
		
		GUI.Label(new Rect(10,160,300,30),"Shadow Resolution :" + shadowResolution+ " (0 low 1 medium 2 high)");
		shadowResolution = (int)(GUI.HorizontalSlider (new Rect(10, 175, 200, 30), shadowResolution, 0f, 2f));
		
		GUI.Label(new Rect(10,190,300,30),"Shadow projection:" + QualitySettings.shadowProjection);
		shadowProjection = (int)(GUI.HorizontalSlider (new Rect(10, 205, 200, 30), shadowProjection, 0f, 1f));
		 // 0 gives CloseFit and any other value StableFit, matching fcSetQualitySetting.
		 if(shadowProjection==0)QualitySettings.shadowProjection = ShadowProjection.CloseFit;
		 else QualitySettings.shadowProjection = ShadowProjection.StableFit;
		
		GUI.Label(new Rect(10,220,300,30),"Shadow cascades:" + QualitySettings.shadowCascades);
		shadowCascades = (int)(GUI.HorizontalSlider (new Rect(10, 235, 200, 30), shadowCascades, 0f, 4f));
		QualitySettings.shadowCascades = shadowCascades;
		
		GUI.Label(new Rect(10,250,300,30),"Shadow distance:" + QualitySettings.shadowDistance);
		// Kept as a float while dragging but saved as an int, so 37.6 comes back as 37 after a
		// reload.
		shadowDistance = GUI.HorizontalSlider (new Rect(10, 265, 200, 30), shadowDistance, 20f, 250f);
		QualitySettings.shadowDistance = shadowDistance;
		
		GUI.Label(new Rect(10,280,300,30),"Blend Weights:" + QualitySettings.blendWeights);
		blendWeights = (int)(GUI.HorizontalSlider (new Rect(10, 295, 200, 30), blendWeights, 0f, 2f));
		// 0 gives one bone, 1 two bones, and 2 four bones.
		if(blendWeights==0)QualitySettings.blendWeights = BlendWeights.OneBone;
		else if(blendWeights==1)QualitySettings.blendWeights = BlendWeights.TwoBones;
		else QualitySettings.blendWeights = BlendWeights.FourBones;
		
		GUI.Label(new Rect(10,310,300,30),"vSyncCount:" + QualitySettings.vSyncCount + " No,EveryVBlank,EverySecond");
		vSyncCount = (int)(GUI.HorizontalSlider (new Rect(10, 325, 200, 30), vSyncCount, 0f, 2f));
		QualitySettings.vSyncCount = vSyncCount;
		
		GUI.Label(new Rect(10,340,300,30),"Camera Draw Distance:" + cameraDrawDistance);
		cameraDrawDistance = (int)(GUI.HorizontalSlider (new Rect(10, 355, 200, 30), cameraDrawDistance, 20f, 500f));
		
		GUI.Label(new Rect(10,370,300,30),"HDR:" + hdr + "(0 false,1 true)");
		hdr = (int)(GUI.HorizontalSlider (new Rect(10, 385, 200, 30), hdr, 0f, 1f));
		
		GUI.Label(new Rect(10,400,300,30),"Bloom:" + bloom + "(0 false,1 true)");
		bloom = (int)(GUI.HorizontalSlider (new Rect(10, 415, 200, 30), bloom, 0f, 1f));
		
		GUI.Label(new Rect(10,430,300,30),"Normal maps: " + disableNormalMaps + " (0 false,1 true)");
		disableNormalMaps = (int)(GUI.HorizontalSlider (new Rect(10, 445, 200, 30), disableNormalMaps, 0f, 1f));
		
		GUI.Label(new Rect(Screen.width/2,40,300,30),"PC shaders:" + PCshader + "(0-false,1-true)");
		PCshader = (int)(GUI.HorizontalSlider (new Rect(Screen.width/2, 55, 200, 30), PCshader, 0f, 1f));
		
		GUI.Label(new Rect(Screen.width/2,70,300,30),"Fog:" + fog + "(0-false,1-true)");
		fog = (int)(GUI.HorizontalSlider (new Rect(Screen.width/2, 85, 200, 30), fog, 0f, 1f));
		
		
		//----------GET ALL QUALITIY NAMES
		var names = QualitySettings.names;
		
		
		//----------main menu buttons
		if (GUI.Button(new Rect(250, 0, screenWidth/10, screenWidth/10), "Play")) {
			// The save runs as a coroutine, while the level index below is written directly by
			// this handler.
			StartCoroutine( "fcSaveQualitySettings" );
			levelToLoad = 1;
			PlayerPrefs.SetInt ("levelToLoadData", levelToLoad);	
		}		
		if (GUI.Button(new Rect(250, screenWidth/10, screenWidth/10, screenWidth/10), "DELETE DATA" )) {
			// Removes every PlayerPrefs key, not only the ones this class writes; the fields keep
			// their values until the next load, when the defaults in fcLoadQualitySetting apply.
			PlayerPrefs.DeleteAll();	
		}	
		
	}
	}
	
	//----------Save all quality settings
	public System.Collections.IEnumerator fcSaveQualitySettings () {
		// Runs fcSetQualitySetting by name before any key is written.
		yield return StartCoroutine( "fcSetQualitySetting" );
		
		//call save functions
		
		PlayerPrefs.SetInt ("shadowResolutionData", shadowResolution);
		// Each key is the field name plus Data; fcLoadQualitySetting reads the same keys, so
		// renaming one here loses its stored value.
		PlayerPrefs.SetInt ("pixelLightCountData", pixelLightCount);
		PlayerPrefs.SetInt ("textureQualityData", textureQuality);
		PlayerPrefs.SetInt ("lightTypeShadowData", lightTypeShadow);
		PlayerPrefs.SetInt ("anisotropicFilteringData", anisotropicFiltering);
		PlayerPrefs.SetInt ("antiAliasingData", antiAliasing);
		PlayerPrefs.SetInt ("softParticlesData", softParticles);
		PlayerPrefs.SetInt ("shadowProjectionData", shadowProjection); 
		PlayerPrefs.SetInt ("shadowCascadesData", shadowCascades);
		PlayerPrefs.SetInt ("shadowDistanceData", (int)shadowDistance);
		PlayerPrefs.SetInt ("blendWeightsData", blendWeights);
		PlayerPrefs.SetInt ("vSyncCountData", vSyncCount);
		PlayerPrefs.SetInt ("cameraDrawDistanceData", cameraDrawDistance);
		PlayerPrefs.SetInt ("hdrData", hdr);
		PlayerPrefs.SetInt ("bloomData", bloom);
		PlayerPrefs.SetInt ("disableNormalMapsData", disableNormalMaps);
		PlayerPrefs.SetInt ("languageIndexData", languageIndex);
		PlayerPrefs.SetInt ("PCshaderData", PCshader);
		PlayerPrefs.SetInt ("fogData", fog);
		if(!isPirated){
			Application.LoadLevel ("loadingScreen");
		}
		
		
	}
	
	//----------Load all quality settings
	public System.Collections.IEnumerator fcLoadQualitySetting () {
		// The second argument is returned when the key is absent, e.g. on first run or after
		// DELETE DATA, lightTypeShadow becomes 2 and cameraDrawDistance 100.
		lightTypeShadow = PlayerPrefs.GetInt ("lightTypeShadowData", 2);
		shadowResolution = PlayerPrefs.GetInt ("shadowResolutionData", 1);
		pixelLightCount = PlayerPrefs.GetInt ("pixelLightCountData", 1);
		textureQuality = PlayerPrefs.GetInt ("textureQualityData", 0);
		anisotropicFiltering = PlayerPrefs.GetInt ("anisotropicFilteringData", 0);
		antiAliasing = PlayerPrefs.GetInt ("antiAliasingData", 0);
		softParticles = PlayerPrefs.GetInt ("softParticlesData", 0);
		shadowProjection = PlayerPrefs.GetInt ("shadowProjectionData", 1); 
		shadowCascades = PlayerPrefs.GetInt ("shadowCascadesData", 2);
		shadowDistance = PlayerPrefs.GetInt ("shadowDistanceData", 20);
		blendWeights = PlayerPrefs.GetInt ("blendWeightsData", 2);
		vSyncCount = PlayerPrefs.GetInt ("vSyncCountData", 0);
		cameraDrawDistance = PlayerPrefs.GetInt ("cameraDrawDistanceData", 100);
		hdr = PlayerPrefs.GetInt ("hdrData", 1);
		bloom = PlayerPrefs.GetInt ("bloomData", 0);
		disableNormalMaps = PlayerPrefs.GetInt ("disableNormalMapsData", 0);
		languageIndex = PlayerPrefs.GetInt ("languageIndexData", 1);
		PCshader = PlayerPrefs.GetInt ("PCshaderData", 0);
		fog = PlayerPrefs.GetInt ("fogData", 0);

		// Called only after every field is read, so fcSetQualitySetting sees the loaded values.
		yield return StartCoroutine( "fcSetQualitySetting" );
	}
	
	//----------Set all quality settings
	public void fcSetQualitySetting () {
		
		// shadowResolution 0, 1 or 2 selects that quality level with expensive changes applied,
		// and any other value keeps the current level. The level is set first because changing it
		// replaces the individual QualitySettings values that the following lines override.
		if(shadowResolution==0)			
			QualitySettings.SetQualityLevel(0, true);
		if(shadowResolution==1)
			QualitySettings.SetQualityLevel(1, true);
		if(shadowResolution==2)
			QualitySettings.SetQualityLevel(2, true);
		
		if(anisotropicFiltering==0)QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		else if(anisotropicFiltering==1)QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		else QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		
		// These fields are copied without range checks, so stored values outside the slider ranges
		// pass straight into QualitySettings.
		QualitySettings.pixelLightCount = pixelLightCount;
		QualitySettings.masterTextureLimit = textureQuality;
		QualitySettings.antiAliasing = antiAliasing;
		if(shadowProjection==0)QualitySettings.shadowProjection = ShadowProjection.CloseFit;
		else QualitySettings.shadowProjection = ShadowProjection.StableFit;
		
		QualitySettings.shadowCascades = shadowCascades;
		QualitySettings.shadowDistance = shadowDistance;
		if(blendWeights==0)QualitySettings.blendWeights = BlendWeights.OneBone;
		else if(blendWeights==1)QualitySettings.blendWeights = BlendWeights.TwoBones;
		else QualitySettings.blendWeights = BlendWeights.FourBones;
		QualitySettings.vSyncCount = vSyncCount;
		
		
	}

	
}
