/*
 * Deactivates this object in Start when the saved pixelLightCountData is 0 (its default) and
 * lightDisable is true.
 */
using UnityEngine;

[System.Serializable]
public class lightsToDisable : MonoBehaviour
{
	public int pixelLightCount;
	
	public bool lightDisable = true;
	
	public virtual void Awake(){
		this.pixelLightCount = PlayerPrefs.GetInt("pixelLightCountData", 0);
	}
	
	public virtual void Start(){
		
		if(this.pixelLightCount == 0 && this.lightDisable)
		{
			this.gameObject.active = false;
		}
	}
	
	public virtual void Update(){
	}
}
