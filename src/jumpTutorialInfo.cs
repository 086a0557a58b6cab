/*
 * A start trigger shows part 0 or 1 on each player entry, and an unpaused exit clears the text. An
 * instance with endTrigger set instead clears the text and sets its own picked. Only picked is
 * saved for each _point, and a loaded 1 destroys that instance.
 */
using UnityEngine;

[System.Serializable]
public class jumpTutorialInfo : MonoBehaviour {
	
	public string text;
	public GUIText guiTextTutorial;
	public int playtformType;
	
	public bool endTrigger;
	public GameObject endTriggerGameObject;
	
	public int picked;
	public string id;
	public string id2;

	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		
	}
	

	public virtual void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player") && picked == 0) {
			// A start trigger never sets picked, so its hint repeats on every entry.
			if(endTrigger == false) {
				if(playtformType == 0) textReader.tr.fcGetTextPart(0);
				if(playtformType == 1) textReader.tr.fcGetTextPart(1);
			} else {
				guiTextTutorial.text = " ";
				picked = 1;
			}
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player") && ingameMenu.im.gamePause == false) guiTextTutorial.text = " ";
	}

	public virtual void setControll(int _type) {
		playtformType = _type;
	}

	public virtual void fcSaveGame(int _point) {					
		PlayerPrefs.SetInt(Application.loadedLevelName + _point + id + id2 + "picked", picked);
	}
	
	public virtual void fcLoadGame(int _point) {
		picked = PlayerPrefs.GetInt(Application.loadedLevelName + _point + id + id2 + "picked", 0);
		if(picked == 1) Destroy(gameObject);	
	}
}
