using UnityEngine;
using System.Collections;

public class changeWeaponTutorialInfo : MonoBehaviour {

	public string text;
	public GUIText guiTextTutorial;
	
	public int playtformType;																									// mobile device or pc
	
	public bool entered;
	
	public int picked;
	
	public string id;
	public string id2;

	public void Awake()
	{
		// Position x and z form the key, so moving the object in the scene loses its saved state.
		id = this.transform.position.x.ToString();
		id2= this.transform.position.z.ToString();
		
	
	}
	public void Start () {
		
	}

	public void Update () {

	}
	
	public IEnumerator OnTriggerEnter(Collider other) {
		if(other.CompareTag("Player") && picked == 0 && weaponManager.wm.currentWeapon == 2)		// if player in trigger shoot to change x2name
		{
				// Only types 0 and 1 show a hint. setControll sets the value.
				if(playtformType == 0)																// different tutorial for android and pc
					textReader.tr.fcGetTextPart(14);
				if(playtformType == 1)
					textReader.tr.fcGetTextPart(15);
				
				// entered turns true 0.3 s later, so a setGUIWeaponIcon call before then leaves
				// the text in place.
				yield return new WaitForSeconds(0.3f);
				entered = true;
				
			picked = 1;
		}
	}
	
	public void setGUIWeaponIcon(int _index) {
		if(entered == true)
			guiTextTutorial.text=" ";
	}
	
	public void setControll(int _type) {																							// how to control - mobile l pc
		playtformType = _type;
	}
	
	public void fcSaveGame (int _point) { 																							// save item picked
		// Saved under the broadcast point value. fcLoadGame must receive the same value to find
		// it.
		PlayerPrefs.SetInt (Application.loadedLevelName + _point + id + id2 + "picked", picked);										// save picked state
	}
	
	public void fcLoadGame(int _point){																								// load item picked
		picked = PlayerPrefs.GetInt(Application.loadedLevelName + _point +id + id2 + "picked", 0);
		// A hint that was already shown is removed, so it never appears again.
		if (picked == 1)
		Destroy(gameObject);       																									// destroy item
	
	
	}

}
