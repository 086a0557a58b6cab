using ImV = System;
using ImU = UnityEngine;

[System.Serializable]
public class fireButtonPosition : ImU.MonoBehaviour
{
    public int screenWidth;
    public int screenHeight;
    public float screenDPI;
    public ImU.GUITexture guiFireButton;
    public ImU.Texture2D fireTexture;
    public int guiW;
    public int guiH;
    public int fx;
    public int fy;
    public int platformType;

    public new void Awake()
    {
        this.platformType = selectPlatform.fcPlatformType();

        this.screenWidth = ImU.Screen.width;
        this.screenHeight = ImU.Screen.height;

        this.screenDPI = ImU.Screen.dpi;

        if (this.screenDPI == 0) this.screenDPI = 100;

        ImU.Rect inset = this.guiFireButton.pixelInset;
        // Same 0.4 of dpi sizing as the other buttons: 64 pixels at 160 dpi.
        inset.width = this.screenDPI * 0.4f;
        this.guiFireButton.pixelInset = inset;

        inset = this.guiFireButton.pixelInset;
        inset.height = this.screenDPI * 0.4f;
        this.guiFireButton.pixelInset = inset;

        this.guiW = (int)this.guiFireButton.pixelInset.width;
        this.guiH = (int)this.guiFireButton.pixelInset.height;

        // Sits two button widths in from the right edge, e.g. 1280 - 128 = 1152 for a 64 pixel
        // button.
        this.fx = (int)(this.screenWidth - this.guiFireButton.pixelInset.width * 2);

        // The button's top edge sits at mid height, e.g. 720 / 2 - 64 = 296.
        this.fy = this.screenHeight / 2 - this.guiH;

        inset = this.guiFireButton.pixelInset;
        inset.x = this.fx;
        this.guiFireButton.pixelInset = inset;

        inset = this.guiFireButton.pixelInset;
        inset.y = this.fy;
        this.guiFireButton.pixelInset = inset;

        // Platform type 0 hides the texture while the inset stays in place.
        if (this.platformType == 0)
            ((ImU.GUITexture)this.gameObject.GetComponent(typeof(UnityEngine.GUITexture))).texture = null;
    }

    public new void Start()
    {
    }

    public new void Update()
    {
    }

    public void disableGUI(bool _value)
    {
        if (this.guiFireButton != null)
            this.guiFireButton.enabled = _value;
    }
}
