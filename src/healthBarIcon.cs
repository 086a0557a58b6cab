/*
 * Sizes a GUITexture health bar and pause button from the screen DPI and narrows the front bar in
 * proportion to the player's hit points. Awake works out the sizes. Start publishes the static hb,
 * places the pause button, waits three seconds, then places both bars at the top and computes
 * pixels per hit point. fcUpdateHealth redraws the bar width from the current hit points.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class healthBarIcon : MonoBehaviour
{
    public GUITexture guiTextureObjectFor;
    public GUITexture guiTextureObjectBack;
    public GUITexture pauseButton;
    public bool show;
    public float screenDPI;
    public int screenWidth;
    public int screenHeight;
    public int fx;
    public int fy;
    public int platformType;
    public int GUIObjectWidth;
    public int GUIObjectHeight;
    public int playerHealth;
    public float tempWidth;
    public float healthBarWidth;
    public float bulharskaKonstanta;
    [NonSerialized]
    public static healthBarIcon hb;

    public virtual void Awake()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        screenDPI = Screen.dpi;
        // Screen.dpi is 0 when unknown; with 100 the bar is 40 pixels high and 80 wide.
        if (screenDPI == 0)
            screenDPI = 100;

        GUIObjectHeight = (int)(screenDPI * 0.4f);
        GUIObjectWidth = GUIObjectHeight * 2;
    }

    public virtual IEnumerator Start()
    {
        hb = this;
        platformType = selectPlatform.fcGetPlatform();

        Rect pauseInset = this.pauseButton.pixelInset;
        pauseInset.height = GUIObjectHeight;
        // The pause button is half as wide as it is tall, so 20 by 40 at 100 dpi.
        pauseInset.width = GUIObjectHeight / 2;
        pauseInset.y = screenHeight - pauseInset.height;
        this.pauseButton.pixelInset = pauseInset;

        yield return new WaitForSeconds(3);

        Rect forInset = guiTextureObjectFor.pixelInset;
        forInset.width = GUIObjectWidth;
        forInset.height = GUIObjectHeight;
        guiTextureObjectFor.pixelInset = forInset;
        
        if(platformType == 11)
            fx = (int)this.pauseButton.pixelInset.width;
        else
            fx = 0 ;

        // Setting y to screen height minus bar height puts the bar's top edge at screenHeight.
        fy = screenHeight - GUIObjectHeight;



        forInset = guiTextureObjectFor.pixelInset;
        forInset.x = fx;
        forInset.y = fy;
        guiTextureObjectFor.pixelInset = forInset;
        
        Rect backInset = guiTextureObjectBack.pixelInset;
        backInset.width = GUIObjectWidth;
        backInset.height = GUIObjectHeight;

        backInset.x = fx;
        backInset.y = fy;
        guiTextureObjectBack.pixelInset = backInset;
        tempWidth = GUIObjectWidth;
        playerHealth = playerDamageRecevier.pdr.origHitPoints;
        // Pixels per hit point: an 80-pixel bar and 100 original hit points give 0.8.
        bulharskaKonstanta = tempWidth / playerHealth;
        fcUpdateHealth();
    }

    public virtual void Update()
    {
    }

    public virtual void disableGUI(bool _value)
    {
        // Only the front texture is null-checked.
        if (guiTextureObjectFor != null)
            guiTextureObjectFor.enabled = _value;
        
        guiTextureObjectBack.enabled = _value;
    }

    public virtual void fcUpdateHealth()
    {
        // playerHealth now holds pixels: 50 hit points times 0.8 gives 40, truncated by the int
        // cast.
        playerHealth = (int)(playerDamageRecevier.pdr.hitPoints* bulharskaKonstanta);
        // Lerp clamps its fraction to 0..1, so 40 of 80 gives 40 and the width stays between 0 and
        // the full bar.
        healthBarWidth = Mathf.Lerp(0, tempWidth, playerHealth/tempWidth);
        float barWidth = Mathf.Round(healthBarWidth);
        Rect healthInset = guiTextureObjectFor.pixelInset;
        healthInset.width = barWidth;
        guiTextureObjectFor.pixelInset = healthInset;
    }
}
