/*
 * Sizes and places a GUITexture button once at start from the screen DPI. The button is 0.4 × DPI
 * pixels square, sits 3 pixels from the left, and is raised one and a half of its heights. On
 * platform type 0 this object's texture is cleared, and disableGUI switches the button on or off.
 */
using UnityEngine;

[System.Serializable]
public class zoomButton : MonoBehaviour
{
	public int screenWidth;
	public int screenHeight;
	public float screenDPI;
	
	public GUITexture guiFireButton;
	
	public Texture2D fireTexture;
	public int guiW;
	public int guiH;
	public int fx;
	public int fy;
	
	public int platformType;
	
	public void Awake (){
		platformType=selectPlatform.fcPlatformType();
		screenWidth=Screen.width;
		screenHeight=Screen.height;
		
		screenDPI=Screen.dpi;
		
		// Screen.dpi is 0 when unknown. Using 100 instead makes the button 40 pixels square.
		if (screenDPI==0){
			screenDPI=100;
		}
		
		// Rect is a struct, so each change is made on a copy and then assigned back.
		Rect inset=guiFireButton.pixelInset;
		inset.width=screenDPI*0.4f;
		guiFireButton.pixelInset=inset;
		inset=guiFireButton.pixelInset;
		inset.height=screenDPI*0.4f;
		guiFireButton.pixelInset=inset;
		
		guiW=(int)guiFireButton.pixelInset.width;
		guiH=(int)guiFireButton.pixelInset.height;
		
		fx=3;
		// At 100 DPI this gives 20 + 40 = 60.
		fy=(int)(guiFireButton.pixelInset.height/2+guiFireButton.pixelInset.height);
		
		inset=guiFireButton.pixelInset;
		inset.x=fx;
		guiFireButton.pixelInset=inset;
		inset=guiFireButton.pixelInset;
		inset.y=fy;
		guiFireButton.pixelInset=inset;
		
		if (platformType==0){
			(gameObject.GetComponent(typeof(GUITexture)) as GUITexture).texture=null;
		}
		
	}
	
	public void Start (){
	
	}
	
	public void Update () {
	
	}
	
	public void disableGUI (bool _value){
		if (guiFireButton!=null){
			guiFireButton.enabled=_value;
		}
	}
}
