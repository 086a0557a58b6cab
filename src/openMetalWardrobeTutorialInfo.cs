/*
 * Shows part 18 on player entry, sets picked 0.3 s later and clears the text 5 s after that. The
 * flag is saved for each _point under a key built from the object's position. A loaded flag of 1
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class openMetalWardrobeTutorialInfo : MonoBehaviour {
	
	public string text;
	public GUIText guiTextTutorial;
	public int playtformType;
	
	public bool entered;
	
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
	
	
	public virtual IEnumerator OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player") && picked == 0) {
			textReader.tr.fcGetTextPart(18);
			
			yield return new WaitForSeconds(0.3f);
			// Until here picked is still 0, so re-entering within the first 0.3 s starts a second
			// run, and a save in that window stores 0.
			entered = true;
			picked = 1;
			yield return new WaitForSeconds(5);
			guiTextTutorial.text = " ";
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player")) {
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
