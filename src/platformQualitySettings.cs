/*
 * Writes preset graphics values into PlayerPrefs keys that other scripts read, such as
 * lightTypeShadowData and pixelLightCountData. Awake applies a preset only while
 * wasLanguageSelected is 0, the default when it is unset. It picks the preset from
 * selectPlatform.fcPlatformType() and, for type 1, from fcGetPlatform(). Each preset method that
 * has a body writes the same fourteen keys, so the last one called decides all of them. This class
 * never sets wasLanguageSelected, so Awake rewrites a preset every time while that value stays 0.
 */
using UnityEngine;

[System.Serializable]
public class platformQualitySettings : MonoBehaviour
{	
	public int wasLanguageSelected;
	
	public virtual void Awake(){
		this.wasLanguageSelected = PlayerPrefs.GetInt("wasLanguageSelected", 0);
		
		if(this.wasLanguageSelected == 0)
		{
			// fcPlatformType is called again for each branch, and values other than 0 and 1 write
			// nothing.
			if(selectPlatform.fcPlatformType() == 0) // standAlone mode
			{
				this.fcSetUpStandAlone();
			}
			else if(selectPlatform.fcPlatformType() == 1) // ios mode
			{
				// Platform code 11 calls fcSetIOs, whose body is empty, so no keys change. Code 10
				// gets the fcSetAndroid preset, and any other code writes nothing.
				if(selectPlatform.fcGetPlatform() == 11) // iPad  
				{
					this.fcSetIOs();
				}
				else if(selectPlatform.fcGetPlatform() == 10) // iPhone
				{
					this.fcSetAndroid();
				}
			}
		}
	}
	
	// Update is called once per frame
	public virtual void Update(){
	}
	
	/// <summary>
	/// Desktop preset: hard shadows (lightTypeShadowData 1), fog on, and four pixel lights, so
	/// lightsToDisable keeps its objects active.
	/// </summary>
	public virtual void fcSetUpStandAlone(){
		PlayerPrefs.SetInt("textureQualityData", 0);
		PlayerPrefs.SetInt("hdrData", 0);
		PlayerPrefs.SetInt("bloomData", 0);
		PlayerPrefs.SetInt("cameraBlurData", 1);
		PlayerPrefs.SetInt("pixelLightCountData", 4);
		PlayerPrefs.SetInt("lightTypeShadowData", 1);
		PlayerPrefs.SetInt("shadowResolutionData", 1);
		
		PlayerPrefs.SetInt("shadowProjectionData", 1);
		PlayerPrefs.SetInt("shadowCascadesData", 4);
		PlayerPrefs.SetInt("vSyncCountData", 2);
		PlayerPrefs.SetInt("softParticlesData", 1);
		
		PlayerPrefs.SetInt("anisotropicFilteringData", 2);
		PlayerPrefs.SetInt("fogData", 1);
		PlayerPrefs.SetInt("blendWeightsData", 2);
	}
	
	public virtual void fcSetIOs(){
	}
	
	/// <summary>
	/// Preset used for platform code 10: shadows and fog off, and zero pixel lights, which makes
	/// lightsToDisable deactivate objects that have lightDisable set.
	/// </summary>
	public virtual void fcSetAndroid(){
		PlayerPrefs.SetInt("textureQualityData", 3);
		PlayerPrefs.SetInt("hdrData", 0);
		PlayerPrefs.SetInt("bloomData", 0);
		PlayerPrefs.SetInt("cameraBlurData", 0);
		
		PlayerPrefs.SetInt("pixelLightCountData", 0);
		PlayerPrefs.SetInt("lightTypeShadowData", 0);
		PlayerPrefs.SetInt("shadowResolutionData", 0);
		PlayerPrefs.SetInt("shadowProjectionData", 1);
		PlayerPrefs.SetInt("shadowCascadesData", 2);
		PlayerPrefs.SetInt("vSyncCountData", 2);
		PlayerPrefs.SetInt("softParticlesData", 1);
		PlayerPrefs.SetInt("anisotropicFilteringData", 2);
		PlayerPrefs.SetInt("fogData", 0);
		PlayerPrefs.SetInt("blendWeightsData", 2);
	}
	
	/// <summary>
	/// Differs from fcSetAndroid only in also zeroing shadowProjection, shadowCascades, vSyncCount,
	/// softParticles and anisotropicFiltering.
	/// </summary>
	public virtual void fcSetiOSLowEnd(){
		PlayerPrefs.SetInt("textureQualityData", 3);
		PlayerPrefs.SetInt("hdrData", 0);
		PlayerPrefs.SetInt("bloomData", 0);
		PlayerPrefs.SetInt("cameraBlurData", 0);
		
		PlayerPrefs.SetInt("pixelLightCountData", 0);
		PlayerPrefs.SetInt("lightTypeShadowData", 0);
		PlayerPrefs.SetInt("shadowResolutionData", 0);
		PlayerPrefs.SetInt("shadowProjectionData", 0);
		PlayerPrefs.SetInt("shadowCascadesData", 0);
		PlayerPrefs.SetInt("vSyncCountData", 0);
		PlayerPrefs.SetInt("softParticlesData", 0);
		PlayerPrefs.SetInt("anisotropicFilteringData", 0);
		PlayerPrefs.SetInt("fogData", 0);
		PlayerPrefs.SetInt("blendWeightsData", 2);
	}
	
	/// <summary>
	/// Hard shadows with shadowResolution 2 and fog on, still with zero pixel lights.
	/// </summary>
	public virtual void fcSetiOSMedium(){
		PlayerPrefs.SetInt("textureQualityData", 0);
		PlayerPrefs.SetInt("hdrData", 0);
		PlayerPrefs.SetInt("bloomData", 0);
		PlayerPrefs.SetInt("cameraBlurData", 0);
		
		PlayerPrefs.SetInt("pixelLightCountData", 0);
		PlayerPrefs.SetInt("lightTypeShadowData", 1);
		PlayerPrefs.SetInt("shadowResolutionData", 2);
		PlayerPrefs.SetInt("shadowProjectionData", 1);
		PlayerPrefs.SetInt("shadowCascadesData", 2);
		PlayerPrefs.SetInt("vSyncCountData", 2);
		PlayerPrefs.SetInt("softParticlesData", 0);
		PlayerPrefs.SetInt("anisotropicFilteringData", 2);
		PlayerPrefs.SetInt("fogData", 1);
		PlayerPrefs.SetInt("blendWeightsData", 2);
	}
	
	/// <summary>
	/// Same values as fcSetiOSMedium except textureQualityData, which is 2 instead of 0.
	/// </summary>
	public virtual void fcSetiOSMediumIpod5(){
		PlayerPrefs.SetInt("textureQualityData", 2);
		PlayerPrefs.SetInt("hdrData", 0);
		PlayerPrefs.SetInt("bloomData", 0);
		PlayerPrefs.SetInt("cameraBlurData", 0);
		
		PlayerPrefs.SetInt("pixelLightCountData", 0);
		PlayerPrefs.SetInt("lightTypeShadowData", 1);
		PlayerPrefs.SetInt("shadowResolutionData", 2);
		PlayerPrefs.SetInt("shadowProjectionData", 1);
		PlayerPrefs.SetInt("shadowCascadesData", 2);
		PlayerPrefs.SetInt("vSyncCountData", 2);
		PlayerPrefs.SetInt("softParticlesData", 0);
		PlayerPrefs.SetInt("anisotropicFilteringData", 2);
		PlayerPrefs.SetInt("fogData", 1);
		PlayerPrefs.SetInt("blendWeightsData", 2);
	}
	
	/// <summary>
	/// Same values as fcSetiOSMedium except cameraBlurData and softParticlesData, which are set to
	/// 1.
	/// </summary>
	public virtual void fcSetiOSHight1(){
		PlayerPrefs.SetInt("textureQualityData", 0);
		PlayerPrefs.SetInt("hdrData", 0);
		PlayerPrefs.SetInt("bloomData", 0);
		PlayerPrefs.SetInt("cameraBlurData", 1);
		
		PlayerPrefs.SetInt("pixelLightCountData", 0);
		PlayerPrefs.SetInt("lightTypeShadowData", 1);
		PlayerPrefs.SetInt("shadowResolutionData", 2);
		PlayerPrefs.SetInt("shadowProjectionData", 1);
		PlayerPrefs.SetInt("shadowCascadesData", 2);
		PlayerPrefs.SetInt("vSyncCountData", 2);
		PlayerPrefs.SetInt("softParticlesData", 1);
		PlayerPrefs.SetInt("anisotropicFilteringData", 2);
		PlayerPrefs.SetInt("fogData", 1);
		PlayerPrefs.SetInt("blendWeightsData", 2);
	}
}
