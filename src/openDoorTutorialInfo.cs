/*
 * Shows part 5 or 6, chosen by platformType, on the player's first entry and sets picked. The text
 * is cleared only when tutorialInfoDoorEnd is called after that. Awake takes id and id2 from the x
 * and z position, so each placement gets its own PlayerPrefs key for each _point.
 */
using UnityEngine;

[System.Serializable]
public class openDoorTutorialInfo : MonoBehaviour {
	
	public string text;
	public GUIText guiTextTutorial;
	public int playtformType;
	
	public int picked;
	public string id;
	public string id2;
	
	
	public virtual void Awake() {
		id = transform.position.x.ToString();
		id2 = transform.position.z.ToString();
	}
	
	public virtual void Start () {
		
	}

	public virtual void Update () {
		
	}

	public virtual void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player") && picked == 0) {
			if(playtformType == 0) textReader.tr.fcGetTextPart(5);
			if(playtformType == 1) textReader.tr.fcGetTextPart(6);
			picked = 1;
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player")) {
		}
	}

	public virtual void setControll(int _type) {
		playtformType = _type;
	}

	public virtual void tutorialInfoDoorEnd() {
		// Before the first entry picked is 0, so a call here leaves any current text in place.
		if(picked == 1) guiTextTutorial.text = " ";
	}

	public virtual void fcSaveGame(int _point) {					
		PlayerPrefs.SetInt(Application.loadedLevelName + _point + id + id2 + "picked", picked);
	}
	
	public virtual void fcLoadGame(int _point) {
		picked = PlayerPrefs.GetInt(Application.loadedLevelName + _point + id + id2 + "picked", 0);
		if(picked == 1) Destroy(gameObject);	
	}
}
