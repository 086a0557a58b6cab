/*
 * Sizes and centres the crosshair GUITexture once in Awake, and lets other scripts show or hide it
 * through the static chp and disableGUI.
 */
using UnityEngine;

[System.Serializable]
public class crossHairPosition : MonoBehaviour
{
	public int screenWidth;
	public int screenHeight;
	public float screenDPI;
	public GUITexture guiCrossHair;

	[System.NonSerialized]
	public static crossHairPosition chp;

	public void Awake()
	{
		chp = this;

		screenWidth = Screen.width;
		screenHeight = Screen.height;

		screenDPI = Screen.dpi;

		// Screen.dpi reads 0 when the platform cannot tell, and 100 keeps the crosshair at 20
		// pixels.
		if (screenDPI == 0) screenDPI = 100;

		// Half the buttons' 0.4 of dpi: 32 pixels at 160 dpi, centred on the screen.
		Rect inset = guiCrossHair.pixelInset;
		inset.width = screenDPI * 0.2f;
		inset.height = screenDPI * 0.2f;
		inset.x = screenWidth / 2 - inset.width / 2;
		inset.y = screenHeight / 2 - inset.height / 2;
		guiCrossHair.pixelInset = inset;
	}

	public void disableGUI(bool _value)
	{
		if (guiCrossHair != null)
			guiCrossHair.enabled = _value;
	}
}
