/*
 * Lays out six digit slots as two rows of three columns, placed by offsets measured back from the
 * screen width and height, and writes two integers into them as digit textures. Awake records the
 * screen size and derives a slot size from its DPI; Start, which Unity runs after Awake, uses
 * those values to size and place each slot. numbersToGUIHUD1 fills the row offset by one slot
 * height (number5, number1, number2, left to right) and numbersToGUIHUD2 the row offset by two
 * (number6, number3, number4). Each goes from the value's decimal string through numbersToGUI to a
 * texture in the numbers array, which must hold at least twelve entries.
 */
using System;
using UnityEngine;

[Serializable]
public partial class hudWeaponsNumbers : MonoBehaviour
{
    // textures of the numbers
    public Texture[] numbers;

    // références de GUI textures
    public GUITexture number1;

    public GUITexture number2;

    public GUITexture number3;

    public GUITexture number4;

    public GUITexture number5;

    public GUITexture number6;

    /// <summary>
    /// Set in Awake to the instance that woke last, so other code can reach this component as
    /// hudWeaponsNumbers.hwn.
    /// </summary>
    [NonSerialized]
    public static hudWeaponsNumbers hwn;

    // références de GUI textures
    public GUITexture numberSpace;

    // information of screen size
    public float screenDPI;

    /// <summary>
    /// Screen size in pixels as read in Awake; the layout in Start uses these copies and is not
    /// redone if the screen later changes size.
    /// </summary>
    public int sceenWidth;

    public int screenHeight;

    /// <summary>
    /// Slot size in pixels, derived in Awake; after integer division the width is half the height.
    /// </summary>
    public int GUIObjectWidth;

    public int GUIObjectHeight;

    // gestion des infos concernant les numbers
    public string numbersPart1;

    /// <summary>
    /// Decimal strings of the last values given to the two HUD methods; their characters are read
    /// by position to pick each slot's texture.
    /// </summary>
    public string numbersPart2;

    public void Awake()
    {
        hwn = this;
        // GUI Object Pixel Or Inset Initialisation Related Info
        this.sceenWidth = Screen.width;
        this.screenHeight = Screen.height;
        this.screenDPI = Screen.dpi;
        // Fall back to 100 when a DPI of 0 is reported, so the slot size does not come out as
        // zero.
        if (this.screenDPI == 0) this.screenDPI = 100;
        // Height is 0.4 inch worth of pixels, then halved, and width is half of that: at 100 DPI,
        // (int)40 gives 40, then 20 high and 10 wide.
        this.GUIObjectHeight = (int)(this.screenDPI * 0.4f);
        this.GUIObjectHeight /= 2;
        this.GUIObjectWidth = this.GUIObjectHeight / 2;
    }

    /// <summary>
    /// Runs once and overwrites each slot's inset height, width, x and y, using the sizes Awake
    /// computed.
    /// </summary>
    public void Start()
    {
        Rect number6Rect, number6Rect2, number6Rect3, number6Rect4;
        Rect number5Rect, number5Rect2, number5Rect3, number5Rect4;
        Rect number4Rect, number4Rect2, number4Rect3, number4Rect4;
        Rect number3Rect, number3Rect2, number3Rect3, number3Rect4;
        Rect number2Rect, number2Rect2, number2Rect3, number2Rect4;
        Rect number1Rect, number1Rect2, number1Rect3, number1Rect4;
        // Height
        number6Rect = this.number6.pixelInset;
        number6Rect.height = this.GUIObjectHeight;
        this.number6.pixelInset = number6Rect;
        // Width
        number6Rect2 = this.number6.pixelInset;
        number6Rect2.width = this.GUIObjectWidth;
        this.number6.pixelInset = number6Rect2;
        // screenWidth - (GUIObjectWidth * 3)
        number6Rect3 = this.number6.pixelInset;
        // Three slot widths in from the right gives the left column: on an 800×600 screen with
        // 10×20 slots, x is 770 and the y below is 560.
        number6Rect3.x = this.sceenWidth - this.GUIObjectWidth - this.GUIObjectWidth - this.GUIObjectWidth;
        this.number6.pixelInset = number6Rect3;
        // screenHeight - (GUIObjectHeight * 2)
        number6Rect4 = this.number6.pixelInset;
        number6Rect4.y = this.screenHeight - this.GUIObjectHeight - this.GUIObjectHeight;
        this.number6.pixelInset = number6Rect4;
        // number5 takes the left column of the other row, at screenHeight minus one slot height
        // (580 in the example).
        number5Rect = this.number5.pixelInset;
        number5Rect.height = this.GUIObjectHeight;
        this.number5.pixelInset = number5Rect;
        number5Rect2 = this.number5.pixelInset;
        number5Rect2.width = this.GUIObjectWidth;
        this.number5.pixelInset = number5Rect2;
        number5Rect3 = this.number5.pixelInset;
        number5Rect3.x = this.sceenWidth - this.GUIObjectWidth - this.GUIObjectWidth - this.GUIObjectWidth;
        this.number5.pixelInset = number5Rect3;
        number5Rect4 = this.number5.pixelInset;
        number5Rect4.y = this.screenHeight - this.GUIObjectHeight;
        this.number5.pixelInset = number5Rect4;
        // number4 is the right column (790), in number6's row.
        number4Rect = this.number4.pixelInset;
        number4Rect.height = this.GUIObjectHeight;
        this.number4.pixelInset = number4Rect;
        number4Rect2 = this.number4.pixelInset;
        number4Rect2.width = this.GUIObjectWidth;
        this.number4.pixelInset = number4Rect2;
        number4Rect3 = this.number4.pixelInset;
        number4Rect3.x = this.sceenWidth - this.GUIObjectWidth;
        this.number4.pixelInset = number4Rect3;
        number4Rect4 = this.number4.pixelInset;
        number4Rect4.y = this.screenHeight - (this.GUIObjectHeight * 2);
        this.number4.pixelInset = number4Rect4;
        // number3 is the middle column (780), in number6's row.
        number3Rect = this.number3.pixelInset;
        number3Rect.height = this.GUIObjectHeight;
        this.number3.pixelInset = number3Rect;
        number3Rect2 = this.number3.pixelInset;
        number3Rect2.width = this.GUIObjectWidth;
        this.number3.pixelInset = number3Rect2;
        number3Rect3 = this.number3.pixelInset;
        number3Rect3.x = this.sceenWidth - this.GUIObjectWidth - this.GUIObjectWidth;
        this.number3.pixelInset = number3Rect3;
        number3Rect4 = this.number3.pixelInset;
        number3Rect4.y = this.screenHeight - (this.GUIObjectHeight * 2);
        this.number3.pixelInset = number3Rect4;
        // number2 is the right column (790), in number5's row.
        number2Rect = this.number2.pixelInset;
        number2Rect.height = this.GUIObjectHeight;
        this.number2.pixelInset = number2Rect;
        number2Rect2 = this.number2.pixelInset;
        number2Rect2.width = this.GUIObjectWidth;
        this.number2.pixelInset = number2Rect2;
        number2Rect3 = this.number2.pixelInset;
        number2Rect3.x = this.sceenWidth - this.GUIObjectWidth;
        this.number2.pixelInset = number2Rect3;
        number2Rect4 = this.number2.pixelInset;
        number2Rect4.y = this.screenHeight - this.GUIObjectHeight;
        this.number2.pixelInset = number2Rect4;
        // number1 is the middle column (780) of number5's row, so each row holds its HUD method's
        // first, second and third digit from left to right.
        number1Rect = this.number1.pixelInset;
        number1Rect.height = this.GUIObjectHeight;
        this.number1.pixelInset = number1Rect;
        number1Rect2 = this.number1.pixelInset;
        number1Rect2.width = this.GUIObjectWidth;
        this.number1.pixelInset = number1Rect2;
        number1Rect3 = this.number1.pixelInset;
        number1Rect3.x = this.sceenWidth - this.GUIObjectWidth - this.GUIObjectWidth;
        this.number1.pixelInset = number1Rect3;
        number1Rect4 = this.number1.pixelInset;
        number1Rect4.y = this.screenHeight - this.GUIObjectHeight;
        this.number1.pixelInset = number1Rect4;
    }

    public void Update()
    {
    }

    /// <summary>
    /// Digits fill number5, number1 and number2 starting from the first character, so shorter
    /// values leave the right-hand slots on texture 11.
    /// </summary>
    public virtual void numbersToGUIHUD1(int _number)
    {
        this.numbersPart1 = _number.ToString();
        // -1 puts texture 11 in all three slots.
        if (_number == -1)
        {
            this.number1.texture = this.numbers[11];
            this.number2.texture = this.numbers[11];
            this.number5.texture = this.numbers[11];
            return;
        }
        else
        {
            // A single digit such as 7 goes into number5 alone.
            if (_number < 10 && _number > -1)
            {
                this.number1.texture = this.numbers[11];
                this.number2.texture = this.numbers[11];
                this.number5.texture = this.numbersToGUI(this.numbersPart1[0]);
                return;
            }
            // Two digits: 42 puts 4 in number5 and 2 in number1.
            if (_number > 9 && _number < 100)
            {
                this.number5.texture = this.numbersToGUI(this.numbersPart1[0]);
                this.number1.texture = this.numbersToGUI(this.numbersPart1[1]);
                this.number2.texture = this.numbers[11];
                return;
            }
            else
            {
                // Values from 100 up fill all three slots from the first three characters: 257
                // gives 2, 5 and 7.
                this.number5.texture = this.numbersToGUI(this.numbersPart1[0]);
                this.number1.texture = this.numbersToGUI(this.numbersPart1[1]);
                this.number2.texture = this.numbersToGUI(this.numbersPart1[2]);
                return;
            }
        }
    }

    /// <summary>
    /// Follows the same rules as numbersToGUIHUD1, applied to number6, number3 and number4.
    /// </summary>
    public virtual void numbersToGUIHUD2(int _number)
    {
        this.numbersPart2 = _number.ToString();
        if (_number == -1)
        {
            this.number3.texture = this.numbers[11];
            this.number6.texture = this.numbers[11];
            this.number4.texture = this.numbers[11];
            return;
        }
        else
        {
            if (_number < 10 && _number > -1)
            {
                this.number3.texture = this.numbers[11];
                this.number4.texture = this.numbers[11];
                this.number6.texture = this.numbersToGUI(this.numbersPart2[0]);
                return;
            }
            if (_number > 9 && _number < 100)
            {
                this.number6.texture = this.numbersToGUI(this.numbersPart2[0]);
                this.number3.texture = this.numbersToGUI(this.numbersPart2[1]);
                this.number4.texture = this.numbers[11];
                return;
            }
            else
            {
                this.number6.texture = this.numbersToGUI(this.numbersPart2[0]);
                this.number3.texture = this.numbersToGUI(this.numbersPart2[1]);
                this.number4.texture = this.numbersToGUI(this.numbersPart2[2]);
                return;
            }
        }
    }

    // texture of a digit character '0'-'9', anything else (e.g. '-') gets the blank texture 11
    public virtual Texture numbersToGUI(char _digit)
    {
        // Character codes for '0' to '9' are consecutive, so subtracting '0' gives the index: '7'
        // maps to numbers[7].
        if (_digit >= '0' && _digit <= '9') return this.numbers[_digit - '0'];
        return this.numbers[11];
    }
}
