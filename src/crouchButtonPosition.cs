/*
 * Sizes and places the crouch button's GUITexture from the screen DPI during Awake, then swaps its
 * image between crouchTexture and stayTexture when fcGUICrouch is called. Start publishes the
 * instance through the static cbp so other scripts can reach fcGUICrouch, and disableGUI lets a
 * broadcast show or hide the button. Platform type 0 gets no texture, and type 1 starts with
 * stayTexture.
 */
using UnityEngine;

[System.Serializable]
public class crouchButtonPosition : MonoBehaviour
{
    public int screenWidth;
    public int screenHeight;
    public float screenDPI;
    public GUITexture guiCrouchButton;
    public Texture2D crouchTexture;
    public Texture2D stayTexture;
    public int guiW;
    public int guiH;
    public int fx;
    public int fy;
    public int platformType;

    [System.NonSerialized]
    public static crouchButtonPosition cbp;

    public void Awake()
    {
        this.platformType = selectPlatform.fcPlatformType();

        this.screenWidth = Screen.width;
        this.screenHeight = Screen.height;

        this.screenDPI = Screen.dpi;

        // Screen.dpi reads 0 when the DPI is unknown; falling back to 100 keeps the button from
        // collapsing to zero size.
        if (this.screenDPI == 0) this.screenDPI = 100;

        // pixelInset hands back a Rect copy, so each change is made on a local and assigned back.
        // The side is 0.4 × DPI, so at 100 DPI the button is 40 by 40 pixels.
        Rect inset = this.guiCrouchButton.pixelInset;
        inset.width = this.screenDPI * 0.4f;
        this.guiCrouchButton.pixelInset = inset;

        inset = this.guiCrouchButton.pixelInset;
        inset.height = this.screenDPI * 0.4f;
        this.guiCrouchButton.pixelInset = inset;

        this.guiW = (int)this.guiCrouchButton.pixelInset.width;
        this.guiH = (int)this.guiCrouchButton.pixelInset.height;

        this.fx = 3;
        // Raises the bottom edge one and a half button heights: for a 40-pixel button, 20 + 40 =
        // 60, with x fixed at 3.
        this.fy = (int)(this.guiCrouchButton.pixelInset.height / 2 + this.guiCrouchButton.pixelInset.height);

        inset = this.guiCrouchButton.pixelInset;
        inset.x = this.fx;
        this.guiCrouchButton.pixelInset = inset;

        inset = this.guiCrouchButton.pixelInset;
        inset.y = this.fy;
        this.guiCrouchButton.pixelInset = inset;

        if (this.platformType == 0)
            ((GUITexture)this.gameObject.GetComponent(typeof(GUITexture))).texture = null;
    }

    public void Start()
    {
        // Assigned in Start, so cbp is still null for any script that reads it during Awake.
        crouchButtonPosition.cbp = this;

        if (this.platformType == 1)
            ((GUITexture)this.gameObject.GetComponent(typeof(GUITexture))).texture = this.stayTexture;
    }

    public void Update()
    {
    }

    public void disableGUI(bool _value)
    {
        if (this.guiCrouchButton != null)
            this.guiCrouchButton.enabled = _value;
    }

    public void fcGUICrouch(bool crouched)
    {
        if (crouched)
            ((GUITexture)this.gameObject.GetComponent(typeof(GUITexture))).texture = this.crouchTexture;
        else
            ((GUITexture)this.gameObject.GetComponent(typeof(GUITexture))).texture = this.stayTexture;
    }
}
