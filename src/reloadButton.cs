/*
 * Sizes a GUITexture, held in guiFireButton, to 0.4 inch from the screen DPI and places it at
 * inset offset (3, 3) during Awake; disableGUI enables or disables it when broadcast. Platform
 * type 0 gets no texture.
 */
using UnityEngine;

[System.Serializable]
public class reloadButton : MonoBehaviour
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

    public void Awake()
    {
        this.platformType = selectPlatform.fcPlatformType();

        this.screenWidth = Screen.width;
        this.screenHeight = Screen.height;

        this.screenDPI = Screen.dpi;

        // 0 means the DPI could not be read; the size falls back to 100 DPI.
        if (this.screenDPI == 0) this.screenDPI = 100;

        // Rect is a struct returned by copy, so it is edited locally and written back; at 100 DPI
        // the side is 40 pixels.
        Rect inset = this.guiFireButton.pixelInset;
        inset.width = this.screenDPI * 0.4f;
        this.guiFireButton.pixelInset = inset;

        inset = this.guiFireButton.pixelInset;
        inset.height = this.screenDPI * 0.4f;
        this.guiFireButton.pixelInset = inset;

        this.guiW = (int)this.guiFireButton.pixelInset.width;
        this.guiH = (int)this.guiFireButton.pixelInset.height;

        this.fx = 3;
        this.fy = 3;

        inset = this.guiFireButton.pixelInset;
        inset.x = this.fx;
        this.guiFireButton.pixelInset = inset;

        inset = this.guiFireButton.pixelInset;
        inset.y = this.fy;
        this.guiFireButton.pixelInset = inset;

        // Clearing the texture leaves the component without an image on platform type 0, while
        // disableGUI can still toggle it.
        if (this.platformType == 0)
            ((GUITexture)this.gameObject.GetComponent(typeof(GUITexture))).texture = null;
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void disableGUI(bool _value)
    {
        if (this.guiFireButton != null)
            this.guiFireButton.enabled = _value;
    }
}
