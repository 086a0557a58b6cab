/*
 * Sizes the fire button's GUITexture to 0.4 inch from the screen DPI and anchors it near the right
 * edge around mid-height during Awake; disableGUI shows or hides it when broadcast. On platform
 * type 0 its texture is removed.
 */
using UnityEngine;

[System.Serializable]
public class fireButtonPosition : MonoBehaviour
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

        // Unknown DPI reads as 0; 100 is used instead so the sizes stay nonzero.
        if (this.screenDPI == 0) this.screenDPI = 100;

        // Rect is returned by copy, so it is edited locally and written back.
        Rect inset = this.guiFireButton.pixelInset;
        inset.width = this.screenDPI * 0.4f;
        this.guiFireButton.pixelInset = inset;

        inset = this.guiFireButton.pixelInset;
        inset.height = this.screenDPI * 0.4f;
        this.guiFireButton.pixelInset = inset;

        this.guiW = (int)this.guiFireButton.pixelInset.width;
        this.guiH = (int)this.guiFireButton.pixelInset.height;

        // Leaves two button widths on the right and puts the top edge at half the screen height:
        // on 1280×720 at 100 DPI, 1280 − 80 = 1200 and 360 − 40 = 320.
        this.fx = (int)(this.screenWidth - this.guiFireButton.pixelInset.width * 2);

        this.fy = this.screenHeight / 2 - this.guiH;

        inset = this.guiFireButton.pixelInset;
        inset.x = this.fx;
        this.guiFireButton.pixelInset = inset;

        inset = this.guiFireButton.pixelInset;
        inset.y = this.fy;
        this.guiFireButton.pixelInset = inset;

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
