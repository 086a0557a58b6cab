using UnityEngine;
using System.Collections;

[System.Serializable]
public class openContainerTutorialInfo : MonoBehaviour {
	
	public string text;
	public GUIText guiTextTutorial;
	public int playtformType;

	public int picked;
	public string id;
	public string id2;

	
	/// <summary>
	/// The key depends on position, so moving the zone in the level drops its saved state.
	/// </summary>
	public virtual void Awake() {
		id = transform.position.x.ToString();
		id2 = transform.position.z.ToString();
	}
	
	public virtual void Start () {
		
	}

	public virtual void Update () {
		
	}

	/// <summary>
	/// picked is set as the hint shows, so re-entering during the 6 s wait starts no second run,
	/// and a save during the wait stores it as seen.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player") && picked == 0) {
			textReader.tr.fcGetTextPart(17);
			picked = 1;
			yield return new WaitForSeconds(6);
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
