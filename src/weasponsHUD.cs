/*
 * Sizes a GUITexture weapon slot from the screen DPI, twice as wide as tall, and pins it to the
 * top-right corner in Awake. setGUIWeaponIcon swaps in the texture at the given index of
 * weaponsIcons, skipping -1, and disableGUI shows or hides the slot.
 */
using UnityEngine;

[System.Serializable]
public class weasponsHUD : MonoBehaviour {
	
	public GUITexture guiTextureObject;
	public bool show;
	public float screenDPI;
	public int sceenWidth;
	public int screenHeight;
	//different width size
	public int GUIObjectWidth;
	//different heiht size;
	public int GUIObjectHeight;
	//list of icons
	public Texture2D[] weaponsIcons;
	
	
	public virtual void  Awake (){
		guiTextureObject = (GUITexture)this.gameObject.GetComponent(typeof(GUITexture));
		sceenWidth = Screen.width;
		screenHeight = Screen.height;
		screenDPI = Screen.dpi;
		
		if(screenDPI==0)
			screenDPI = 100;
		
		// At the 100 DPI fallback the slot is 40 high and 80 wide.
		GUIObjectHeight = (int)(screenDPI*0.4f);
		GUIObjectWidth = GUIObjectHeight*2;
		
		Rect inset;
		//different width size
		inset = guiTextureObject.pixelInset;
		inset.width = GUIObjectWidth ;
		guiTextureObject.pixelInset = inset;
		//different heiht size;
		inset = guiTextureObject.pixelInset;
		inset.height = GUIObjectHeight ;
		guiTextureObject.pixelInset = inset;
		
		inset = guiTextureObject.pixelInset;
		// The right margin is three quarters of the height; 800x600 gives x = 800 - 80 - 30 = 690
		// and y = 600 - 40 = 560, flush with the top.
		inset.x = sceenWidth -GUIObjectWidth - (GUIObjectHeight/4*3);
		guiTextureObject.pixelInset = inset;
		inset = guiTextureObject.pixelInset;
		inset.y = screenHeight -GUIObjectHeight ; 
		guiTextureObject.pixelInset = inset;
		
	}
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  setGUIWeaponIcon ( int _index  ){
		if(guiTextureObject!=null && _index!=-1)
			guiTextureObject.texture = weaponsIcons[_index];
	}
	
	public virtual void  disableGUI ( bool _value  ){
		if(guiTextureObject!=null)	
			guiTextureObject.enabled = _value;
	}
	
	public  virtual void  Main (){
	}
}
