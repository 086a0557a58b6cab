/*
 * On the player's first entry, sets player health to setPlayerHealth and starts a timed chain of
 * text parts 27, 2 and then 3 or 4 by platformType. An unpaused exit clears the text, requests
 * part 13 and destroys the object. picked is saved in PlayerPrefs for each _point, and a stored 1
 * destroys the object on load.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class firtsStartTutorialInfo : MonoBehaviour {
	
	public int setPlayerHealth = 75;
	public string text;
	public GUIText guiTextTutorial;
	public int playtformType;

	public int picked;
	public string id;
	public string id2;

	
	
	public virtual void Start () {
		
	}

	public virtual void Update () {
		
	}
	

	public virtual IEnumerator OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player") && picked == 0) {
			// picked is set before any wait so re-entering mid-chain starts nothing; the parts
			// follow at 0.3 s, 6.3 s and 7.3 s after entry.
			picked = 1;
			playerDamageRecevier.pdr.fcSetPlayerHealt(setPlayerHealth);

			yield return new WaitForSeconds(0.3f);
			textReader.tr.fcGetTextPart(27);

			yield return new WaitForSeconds(6);
			textReader.tr.fcGetTextPart(2);
		
			yield return new WaitForSeconds(1);
			
			if(playtformType == 0) textReader.tr.fcGetTextPart(3);
			if(playtformType == 1) textReader.tr.fcGetTextPart(4);
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player") && ingameMenu.im.gamePause == false) {
			guiTextTutorial.text = string.Empty;
			textReader.tr.fcGetTextPart(13);
			// Destroying the object also stops the running chain, so leaving before 7.3 s skips
			// the later parts.
			Destroy(gameObject);
		}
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
