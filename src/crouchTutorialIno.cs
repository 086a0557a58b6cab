/*
 * Shows a one-time hint the first time the player enters this trigger: platformType 0 selects part
 * 7 and 1 selects part 8. Awake builds id and id2 from the object's x and z position. fcLoadGame
 * destroys the object if the stored flag is 1.
 */
using UnityEngine;

[System.Serializable]
public class crouchTutorialIno : MonoBehaviour {
	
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
			if(playtformType == 0) textReader.tr.fcGetTextPart(7);
			if(playtformType == 1) textReader.tr.fcGetTextPart(8);

			picked = 1;
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player")) guiTextTutorial.text = " ";
	}

	public virtual void setControll(int _type) {
		playtformType = _type;
	}

	public virtual void fcSaveGame(int _point) {					
		// Key example: level "L1", _point 3, id "12.5", id2 "-4" gives "L1312.5-4picked"; a
		// missing key reads back as 0 in fcLoadGame.
		PlayerPrefs.SetInt(Application.loadedLevelName + _point + id + id2 + "picked", picked);
	}
	
	public virtual void fcLoadGame(int _point) {
		picked = PlayerPrefs.GetInt(Application.loadedLevelName + _point + id + id2 + "picked", 0);
		if(picked == 1) Destroy(gameObject);	
	}
}
