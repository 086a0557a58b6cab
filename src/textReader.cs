/*
 * Loads localized dialogue text from XML and serves it to subtitles. Awake picks the Resources
 * file from the saved languageIndex: 0, 1 and 2 each select a file, and any other value keeps the
 * inspector-assigned XMLFile. Start publishes the instance in tr and writes each Dialogue element
 * into the existing dialogues array at the slot given by its Id. LoadText rebuilds the array from
 * the file at TextPath through SetDialoguesAll. fcGetTextPart returns an entry's text after
 * passing it to subtitlesManager.
 */
using System.Xml;
using System.IO;
using UnityEngine;
using UnityScript.Lang ;

[System.Serializable]
public class dialogueClass{
//contains all
public int id;
public string text;
public float duration;
}

[System.Serializable]
public partial class textReader : MonoBehaviour {
    
    public int languageIndex;
	public TextAsset XMLFile;
	public string TextPath ;
	private string text = " ";
	public languages language;
	public dialogueClass[] dialogues;
	public int index ;
	public string partText;
	public string allData = string.Empty;
	/// <summary>
	/// Assigned in Start, not Awake, so other scripts cannot rely on it during their own Awake.
	/// </summary>
	[System.NonSerialized]
	public static textReader tr;

 public virtual void Awake (){
        languageIndex = PlayerPrefs.GetInt("languageIndexData", 0);
 
        if (this.languageIndex==1){
        XMLFile = (TextAsset) Resources.Load("Localizations/Czech/czech");
		language = languages.czech;
        }   

        if (this.languageIndex==0){
        XMLFile = (TextAsset) Resources.Load("Localizations/English/english");
		language = languages.english;
        }   

        if (this.languageIndex==2){
        XMLFile = (TextAsset) Resources.Load("Localizations/Chinese/chinese");
		language = languages.chinese;
        }
    
    }
    
	public virtual void Start (){
	tr =this;
	if (XMLFile!=null){
	XmlTextReader xReader = new XmlTextReader(new StringReader(XMLFile.text));
	xReader.XmlResolver = null;
	while (xReader.Read()) {
	if (xReader.Name == "Dialogue" && xReader.GetAttribute("Id") != null){	
	// For example, Id="3" overwrites dialogues[3], so the array must already hold an element at
	// every Id; an Id past its length throws.
	this.index = int.Parse(xReader.GetAttribute("Id")) ;
	this.dialogues[index].id = index; 
	this.dialogues[index].text = xReader.GetAttribute("Text");
	this.dialogues[index].duration = UnityBuiltins.parseFloat(xReader.GetAttribute("Duration")) ;
				}
		}
	
	}
	}
	//warning please use local folder editor folder for load XML
	public virtual void LoadText(){//load all info from resourcesfolder in editor
	// Emptied first so that SetDialoguesAll appends to a fresh list.
	dialogues = new dialogueClass [0];
	StreamReader sr = new StreamReader(this.TextPath);
	this.SetDialoguesAll(sr.ReadToEnd());
	sr.Dispose();
	}
	
	// Keeps the whole file in allData and appends every Dialogue entry in file order, so an entry's
	// place in dialogues matches its Id only when the Ids run 0, 1, 2... without gaps.
	public virtual void SetDialoguesAll (string _data){
	this.allData = _data;
	XmlTextReader xReader = new XmlTextReader(new StringReader(this.allData));
	xReader.XmlResolver = null;
	while (xReader.Read()) {
	if (xReader.Name == "Dialogue" && xReader.GetAttribute("Id") != null){
	this.text = xReader.GetAttribute("Text");
	// Each entry copies the array into a list, adds a new element holding only the text, then
	// converts the list back; id and duration are filled in on the following lines.
	this.dialogues = (dialogueClass[]) this.AddTextToArray(this.dialogues, this.text).ToBuiltin(typeof(dialogueClass));
	this.index = this.dialogues.Length - 1;
	this.dialogues[index].id = int.Parse(xReader.GetAttribute("Id"));
	this.dialogues[index].duration = UnityBuiltins.parseFloat(xReader.GetAttribute("Duration"));
				}
		}
	}
	
	public virtual Array AddTextToArray (dialogueClass [] _arr , string _text){
	Array dialogueList = new Array(_arr);
	dialogueClass dialogueClassTemp = new dialogueClass();
	dialogueClassTemp.text = _text;
	dialogueList.Add(dialogueClassTemp);
	return dialogueList;
	}
	
	public virtual void Update (){}
	
	public virtual string fcGetTextPart (int _index){
	this.partText = dialogues[_index].text;
	subtitlesManager.sm.alignText(partText);
	return this.partText;
	}
	
	public virtual void fcGetGameSaveInfo(){
	string saveText ;
	// Reads the entry at position 20, so dialogues needs at least 21 elements.
	saveText = this.dialogues[20].text;
	StartCoroutine_Auto (subtitlesManager.sm.fcShowGameSaveText(saveText));
	}
}
