/*
 * Shows part 16 once, when the player enters while both entered and picked are 0, and an unpaused
 * exit clears the text. picked is saved under a key built from the level name, _point, id and id2.
 * On load, a stored 1 destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class lookAtWeapon : MonoBehaviour {
	
	public string text;
	public GUIText guiTextTutorial;
	public int playtformType;

	public int entered;
	public int picked;
	public string id;
	public string id2;

	
	public virtual void Start () {
		
	}

	public virtual void Update () {
		
	}
	

	public virtual void OnTriggerEnter (Collider other) {
		if(entered == 0 && other.CompareTag("Player") && picked == 0) {
			textReader.tr.fcGetTextPart(16);
			picked = 1;
		}
	}
	
	public virtual void setControll(int _type) {
		playtformType = _type;
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player") && ingameMenu.im.gamePause == false) guiTextTutorial.text = " ";
	}

	public virtual void fcSaveGame(int _point) {					
		PlayerPrefs.SetInt(Application.loadedLevelName + _point + id + id2 + "picked", picked);
	}
	
	public virtual void fcLoadGame(int _point) {
		picked = PlayerPrefs.GetInt(Application.loadedLevelName + _point + id + id2 + "picked", 0);
		if(picked == 1) Destroy(gameObject);	
	}
}
