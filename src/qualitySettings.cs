/*
 * Applies the saved fog setting and camera and light options for the scene. Awake reads the Unity
 * quality level and fogData, then records the platform type. In Start, and only on platform type
 * 0, each assigned entry in sceneMaterials is tinted with colorDark and the standalone settings
 * run. Those settings force fog on, fix the light's shadow parameters and choose HDR from the
 * quality level.
 */
using UnityEngine;

[System.Serializable]
public class qualitySettings : MonoBehaviour
{
	public Camera mainCameraObject;
	
	public int platformType;
	
	public int detailyQuality;
	public GameObject[] objectToSpawn;
	public int fogON;
	public Material[] sceneMaterials;
	public Color colorDark;
	public Light sceneLight;
	public int qualityLevel = 0;
	
	public virtual void Awake(){
		this.qualityLevel = QualitySettings.GetQualityLevel();
		this.fcLoadSettings();
		this.platformType = selectPlatform.fcPlatformType();
	}
	
	// Use this for initialization
	public virtual void Start(){
		if(this.platformType == 0)
		{
			for(int i=0;i<this.sceneMaterials.Length;i++){
				if(this.sceneMaterials[i] != null)
				{
					this.sceneMaterials[i].color = this.colorDark;
				}
			}
			
			this.fcSetStandAloneQuality();
		}
	}
	
	public virtual void Update(){
	}
	
	public virtual void fcSetUpiOSQuality(){
	}
	
	public virtual void fcSetStandAloneQuality(){
		// Turns fog on for standalone no matter what fogData set in fcLoadSettings.
		RenderSettings.fog = true;
		
		this.sceneLight.shadowStrength = 1;
		this.sceneLight.shadowSoftness = 4;
		this.sceneLight.shadowSoftnessFade = 1;
		
		
		// Quality levels 0 to 2 turn HDR off, level 3 leaves the camera's HDR as it is, and levels
		// 4 and up turn it on.
		if(this.qualityLevel > 2)
		{
			if(this.qualityLevel > 3)
			{
				mainCameraObject.hdr = true;
			}
			
			if(this.qualityLevel > 4)
			{
				
			}
		}
		else
		{
			mainCameraObject.hdr = false;	
		}
	}
	
	public virtual void fcLoadSettings(){
		// When fogData has not been saved, the fogON value set in the inspector is used.
		this.fogON = PlayerPrefs.GetInt("fogData", this.fogON);
		
		if(this.fogON == 1)
		{
			RenderSettings.fog = true;
		}
		else
		{
			RenderSettings.fog = false;
		}
		
		this.detailyQuality = PlayerPrefs.GetInt("DetailQualityData", 0);
	}
	
	public virtual void fcSetObjectQaulity(){
		if(this.detailyQuality == 1) // medium
		{
		}
	}
}
