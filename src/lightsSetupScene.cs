/*
 * In Awake, sets this object's Light shadow mode from the saved lightTypeShadowData: 0 is none, 1
 * is hard and 2 (the default) is soft. Any other value leaves shadows unchanged.
 */
using UnityEngine;

[System.Serializable]
public class lightsSetupScene : MonoBehaviour
{
	public Light light;
	public int lightTypeShadow;
	
	public virtual void Awake(){
		this.lightTypeShadow = PlayerPrefs.GetInt("lightTypeShadowData", 2);
		if(this.lightTypeShadow == 0)
		{
			this.gameObject.light.shadows = LightShadows.None;
		}
		
		if(this.lightTypeShadow == 1)
		{
			this.gameObject.light.shadows = LightShadows.Hard;
		}
		
		if(this.lightTypeShadow == 2)
		{
			this.gameObject.light.shadows = LightShadows.Soft;
		}
	}
    
    public virtual void Start(){
    }
    
    public virtual void Update(){
	}
}
