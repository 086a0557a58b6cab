/*
 * Sizes a GUITexture icon to half an inch square from the screen DPI, centres it horizontally with
 * its top a quarter of the way up the screen, hides it, and broadcasts the texture through the
 * object's root hierarchy. Start also stores this instance in the static ui. showUseIcon flips
 * visibility on each call, while disableGUIShowIcon sets it directly.
 */
using UnityEngine;

[System.Serializable]
public class useIcon : MonoBehaviour {

	public GUITexture guiTextureObject;
	public bool show;
	public float screenDPI;
	public int screenWidth;
	public int screenHeight;
	public int guiW;
	public int guiH;
	public int fx;
	public int fy;
	public int platformType;
	
	[System.NonSerialized]
	public static useIcon ui;
	
	public virtual void  Start (){
		ui = this;
		//update UI
		guiTextureObject = (GUITexture)this.gameObject.GetComponent(typeof(GUITexture));
		guiTextureObject.enabled = false;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		screenDPI = Screen.dpi;
		
		// Screen.dpi is 0 when unknown; the fallback of 100 gives a 50-pixel icon.
		if(screenDPI==0)
			screenDPI = 100;
		
		Rect inset;
		//fixed width
		inset = guiTextureObject.pixelInset;
		inset.width = screenDPI*0.5f;
		guiTextureObject.pixelInset = inset;
		//fixed height
		inset = guiTextureObject.pixelInset;
		inset.height = screenDPI*0.5f;
		guiTextureObject.pixelInset = inset;
		guiW = (int)guiTextureObject.pixelInset.width;
		guiH = (int)guiTextureObject.pixelInset.height;
		
		// Example: 800x600 with a 50-pixel icon gives fx = 400 - 25 = 375 and fy = 150 - 50 = 100.
		fx = screenWidth/2 - guiW/2 ;
		fy = screenHeight/4 - guiH ;
		
		inset = guiTextureObject.pixelInset;
		inset.x = fx;
		guiTextureObject.pixelInset = inset;
		inset = guiTextureObject.pixelInset;
		inset.y = fy;
		guiTextureObject.pixelInset = inset;
		
		//Send this UI to the root
		 this.transform.root.BroadcastMessage("fcSetUseIcon",guiTextureObject);
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual void  showUseIcon (){
	    if(!show)
		{
			guiTextureObject.enabled = true;
			show = true;
		}
		else{
			guiTextureObject.enabled = false;
			show = false;
		}
	}
	
	public virtual void  disableGUIShowIcon ( bool _value  ){
		if(guiTextureObject!=null)
		guiTextureObject.enabled = _value;
	}
	
	public  virtual void  Main (){
	}
}
