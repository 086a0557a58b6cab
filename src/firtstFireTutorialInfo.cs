/*
 * Entering with currentWeapon above 1 shows part 9 or 10 and sets picked, and playerEnter makes
 * Update start checkIt every frame. checkIt shows part 25 or 26 once the platform's fire input
 * (Fire1, or touchControll.firing equal to 1) is seen. After fireDone, while isReolading is true,
 * it shows part 22 and clears the text four seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class firtstFireTutorialInfo : MonoBehaviour {
	
	public string text;
	public GUIText guiTextTutorial;
	public int playtformType;
	
	public bool fireDone;
	public bool playerEnter;
	
	public int picked;
	public string id;
	public string id2;

	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		// Each call starts a new checkIt, and its code up to the first yield runs at once, so the
		// fire and reload checks are retested every frame.
		if(playerEnter) StartCoroutine(checkIt());
	}
	

	public virtual void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player") && picked == 0) {
			playerEnter = true;
			if(weaponManager.wm.currentWeapon > 1) {
				if(playtformType == 0) textReader.tr.fcGetTextPart(9);
				if(playtformType == 1) textReader.tr.fcGetTextPart(10);
				picked = 1;
			}
		}
	}
	


	public virtual IEnumerator checkIt () {
		if(weaponManager.wm.currentWeapon > 1) {
			if(playtformType == 0 && Input.GetButton("Fire1")) {
				textReader.tr.fcGetTextPart(25);
				fireDone = true;
			}
			
			if(playtformType == 1 && touchControll.firing == 1) {
				textReader.tr.fcGetTextPart(26);
				fireDone = true;
			}
		}

		
		
		if(fireDone && weaponManager.wm.isReolading) {
			guiTextTutorial.text = " ";
			textReader.tr.fcGetTextPart(22);
			yield return new WaitForSeconds(4);
			guiTextTutorial.text = " ";
			playerEnter = false;
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player") && ingameMenu.im.gamePause == false) {
			playerEnter = false;
			guiTextTutorial.text = " ";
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
