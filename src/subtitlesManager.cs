/*
 * Sizes subtitle text on a GUIText and wraps it into lines. Start takes the longer screen side as
 * screenWidth, reads the DPI and picks a font size. alignText shows a text unchanged when its
 * estimated width fits 80% of screenWidth. Otherwise it resets the scan counters and starts
 * fcNewLine, which splits the text over several frames. Width is estimated at fontSize/2.7083
 * pixels per character. setControll moves the subtitle by platform type, and fcShowGameSaveText
 * shows a save notice for three seconds.
 */
using UnityEngine;
using System.Collections;

public class subtitlesManager:MonoBehaviour
{
	public GUIText textGUI;
	public GUIText gameSaveInfo;
	public int screenDPI = 100;
	public int screenWidth;
	public int screenHeight;
	public int newFontSize = 20;
	public static subtitlesManager sm;
	public string fisrtString;
	public string string1;
	public string string2;
	public string string3;
	public string stringAfterSpace;
	public float leghtTextPixel;
	public int spaces;
	public int playtformType;
	public int n;
	public int i;
	public int k;

	void Start () 
	{
		sm = this;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// Using the longer side means the line limit is the same whichever way the screen reports
		// its orientation.
		if(screenHeight>screenWidth){screenWidth=screenHeight;}
		screenDPI =  (int)Screen.dpi;
		// Screen.dpi gives 0 when it is unknown; falling back to 100 then selects size 20.
		if(screenDPI==0){screenDPI=100;}
		setFontSizeOnDPI();
	}
	
	void Update () 
	{
	}
	
	public void setFontSizeOnDPI()
	{
		// Example: 150 DPI on an 800-pixel screen gives 20 and on a 480-pixel screen gives 15,
		// while 450 DPI reaches the last branch and also gives 20.
		if(screenDPI >=100 && screenDPI <200){newFontSize = 20;if(screenWidth<=480){newFontSize = 15;}}
		else if(screenDPI >=200 && screenDPI < 300){newFontSize = 25;}
		else if(screenDPI >=300 && screenDPI < 400){newFontSize = 25;}
		else {newFontSize = 20;}
		
		textGUI.fontSize = newFontSize;
		gameSaveInfo.fontSize=newFontSize;
	}
	
    public void alignText (string _text)
 	{
	fisrtString = string.Empty;            
	string1 = string.Empty;
	string2 = string.Empty;
	string3 = string.Empty;
	fisrtString = _text;       

    leghtTextPixel = (newFontSize/2.7083f)*fisrtString.Length;
    // The limit uses integer division: a width of 1280 gives 1280-256=1024 pixels, so at size 20
    // (about 7.38 pixels per character) up to 138 characters fit on one line.
    if (leghtTextPixel<=((screenWidth)-((screenWidth/10)*2)))
    {
    textGUI.text = string.Empty;
    textGUI.text=fisrtString;
    }
    else
    {
	 spaces = 0;
	 n=0;
	 i=0;
	 k=0;
	 StartCoroutine(fcNewLine());
	}
	}
	
	/// <summary>
	/// Builds up to three lines, with a frame yield between them. Each line ends at the last space
	/// that keeps it within 80% of the screen width; what does not fit in three lines is left out.
	/// </summary>
	public IEnumerator fcNewLine()
	{	
	    #region FIRST LINE
	    while(n < fisrtString.Length)
	    {
	        if(fisrtString[n]==32)
	        {
	        leghtTextPixel = (newFontSize/2.7083f)*n;
	        // i keeps the last space whose index fits the limit, so the first line ends just
	        // before that space and leaves it out.
	        if (leghtTextPixel<=((screenWidth)-((screenWidth/10)*2))){i = n;}
	        spaces = spaces + 1;
	        }
	        n = n + 1;
	    }
	    yield return 0;
	    string1 = fisrtString.Substring(0,i);
		#endregion
		#region SECOND LINE
	    // The second line starts after the first line's space; the text's end also ends it.
	    n=i+1;
	    spaces = 0;
	    while(n <= fisrtString.Length)
	    {
	        if(n==fisrtString.Length || fisrtString[n]==32)
	        {
	        leghtTextPixel = (newFontSize/2.7083f)*(n-i-1);
	        if (leghtTextPixel<=((screenWidth)-((screenWidth/10)*2))){k = n;}
	        spaces = spaces + 1;
	        }
	        n = n + 1;
	    }    
	    yield return 0;
	    // string2 starts after the space that ended string1 and runs to k, which is the last
	    // fitting space or the end of the text.
	    string2 = fisrtString.Substring(string1.Length+1,k-string1.Length-1);
	    stringAfterSpace = fisrtString.Substring(Mathf.Min(k+1,fisrtString.Length));
		#endregion
		#region THIRD LINE
	    n=0;
	    spaces = 0;
	    while(n < stringAfterSpace.Length)
	    {
	        if(stringAfterSpace[n]==32)
	        {
	        leghtTextPixel = (newFontSize/2.7083f)*n;
	        if (leghtTextPixel<=((screenWidth)-((screenWidth/10)*2))){i = n;}
	        spaces = spaces + 1;
	        }
	        n = n + 1;
	    }   
	    yield return 0;
	    if((newFontSize/2.7083f)*stringAfterSpace.Length > ((screenWidth)-((screenWidth/10)*2))){string3 = stringAfterSpace.Substring(0,i);}
	    else {string3 = stringAfterSpace.Substring(0,stringAfterSpace.Length);}
	    // Removes a trailing space from the third line; a text that fits in two lines has none.
	    string lineThirdMod = string3.Length == 0 ? "" : string3[string3.Length-1].ToString();
	    if(lineThirdMod == " "){string3 = string3.Substring(0,string3.Length-1);}
	    textGUI.text = string.Empty;
	    textGUI.text = string1+"\n"+string2+(string3.Length == 0 ? "" : "\n"+string3);
		#endregion
		fisrtString = string.Empty;
	}
	
	public IEnumerator fcShowGameSaveText(string _text)
	{
	gameSaveInfo.text = _text;
	yield return new WaitForSeconds(3.0f);
	gameSaveInfo.text = " ";
	}

	public void setControll(int _type)
	{
	playtformType = _type;	
	// Type 0 (desktop) sets local y to 0.25 and any other type sets it to 0.65; x and z stay
	// unchanged.
	if(playtformType==0){var _ypos= 0.25f; Vector3 _pos = this.textGUI.gameObject.transform.localPosition; _pos.y = _ypos; this.textGUI.gameObject.transform.localPosition = _pos;}
	else{var _ypos= 0.65f; Vector3 _pos = this.textGUI.gameObject.transform.localPosition; _pos.y = _ypos; this.textGUI.gameObject.transform.localPosition = _pos;}
	}
}
