/*
 * Tracks which weapon slots the player owns (weaponsList holds 1 for an owned slot) and which
 * child in weapons is shown. The player switches by scroll, buttons, number keys or touch calls.
 * Every switch goes through a selection coroutine that resets the zoom, searches for an owned
 * slot, shows only that weapon object and asks the root to update its icon. Reload and zoom act
 * only on slots 2, 5 and 6. fcSaveState writes ammo, ownership and the slot indices to PlayerPrefs
 * under a key prefix, and fcLoadGame reads them back under a prefix it chooses.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class weaponManager : MonoBehaviour
{
	public GameObject[] weapons;
	
	/// <summary>
	/// Update and selectWeaponTouch ignore input while this is -1. Each selection coroutine
	/// overwrites it with lastWeapon as soon as it starts.
	/// </summary>
	public int currentWeapon;
	/// <summary>
	/// This is the slot actually shown. It is written only after an owned slot has been activated.
	/// </summary>
	public int lastWeapon;
	
	public bool isReolading;
	public bool zooming;
	
	public int controllType;
	public Camera cameraPlayer;
	public int originalFOW;
	
	public int[] weaponsList;
	public bool lockWeapon;
	/// <summary>
	/// Holds the slot shown before lastWeapon, and hideAndSelectNext returns to it.
	/// </summary>
	public int lastWeaponIndex=-1;
	
	[System.NonSerialized]
	public static weaponManager wm;
	
	public int saveLastWeapon;
	
	public LayerMask mask = -1;
	public RaycastHit hit;
	public float range = 1;
	public bool playerEnteredItem;
	
	public int ak47Clip;
	public int ak47Bulletsleft;
	
	public int cz75Clip;
	public int cz75Bulletsleft;
	
	public int shotgunClip;
	public int shotgunBulletsleft;
	
	public int grenadeLeft;
	public int bombLeft;
	
	public int continuePlay;
	public string prefsString;
	public int fromMenuLoadFirst;
	public bool isFiring;
	
	public void Awake (){
		wm=this;
		currentWeapon=-1;
		// The cast truncates a fractional field of view, and zooming out restores this truncated
		// value.
		originalFOW=(int)cameraPlayer.fieldOfView;
		// With -1 no search runs, so every weapon object is hidden at once and currentWeapon
		// becomes lastWeapon.
		StartCoroutine(activeSelectedWeapon(currentWeapon));
		
	}
	
	public void Start (){
	
	}
	
	public void Update () {
	// While the flag is set, a ray of length range from the main camera is cast every frame. Once
	// it hits something tagged Item, that object gets fcInPlayerSight and the flag clears.
	if (playerEnteredItem==true){
			        Vector3 fwd = Camera.main.transform.TransformDirection (Vector3.forward);
			        if (Physics.Raycast (Camera.main.transform.position, fwd,out hit,range,mask.value)){
			        	if (hit.transform.CompareTag("Item")){
	                		hit.transform.SendMessage("fcInPlayerSight");
	                		playerEnteredItem=false;
			        	}	
			        }
			     }
	
		
		// All switching, reload and zoom input is ignored while reloading, while locked, with no
		// weapon, or while time is stopped.
		if (isReolading==false && currentWeapon!=-1 && lockWeapon==false && Time.timeScale!=0){
	
			if (controllType==0){
				
				//Enable mouse scrofll
				if (Input.GetAxis("Mouse ScrollWheel")!=0){
					if (Input.GetAxis("Mouse ScrollWheel")>0 && currentWeapon<weapons.Length-1){
						// The raised index is passed as the target. The coroutine resets
						// currentWeapon to lastWeapon and commits the target only if it, or a slot
						// found by the search, is owned.
						currentWeapon++;
						StartCoroutine(activeSelectedWeapon(currentWeapon));
					}
					// Stepping down stops at slot 1, so slot 0 is never reached this way.
					if (Input.GetAxis("Mouse ScrollWheel")<0 && currentWeapon>1){
						currentWeapon--;
						StartCoroutine(activeSelectedWeapon(currentWeapon));
					}
				}
				//Enable mouse scrofll
			
						
				if (Input.GetButtonDown("SelectRightWeapon") && currentWeapon<weapons.Length-1){
					currentWeapon++;
					StartCoroutine(activeSelectedWeapon(currentWeapon));
				}
				if (Input.GetButtonDown("SelectLeftWeapon") && currentWeapon>1){
					currentWeapon--;
					StartCoroutine(activeSelectedWeapon(currentWeapon));
				}
				
				if (Input.GetButtonDown("Weapon1")){
					// A number key selects only an owned slot. Weapon6 needs weaponsList to hold
					// at least seven entries.
					if (weaponsList[1]==1){
						currentWeapon=1;
						StartCoroutine(activeSelectedWeapon(currentWeapon));				
					}
				}
				if (Input.GetButtonDown("Weapon2")){
					if (weaponsList[2]==1){
						currentWeapon=2;
						StartCoroutine(activeSelectedWeapon(currentWeapon));				
					}
				}
				if (Input.GetButtonDown("Weapon3")){
					if (weaponsList[3]==1){
						currentWeapon=3;
						StartCoroutine(activeSelectedWeapon(currentWeapon));				
					}
				}
				if (Input.GetButtonDown("Weapon4")){
					if (weaponsList[4]==1){
						currentWeapon=4;
						StartCoroutine(activeSelectedWeapon(currentWeapon));				
					}
				}
				if (Input.GetButtonDown("Weapon5")){
					if (weaponsList[5]==1){
						currentWeapon=5;
						StartCoroutine(activeSelectedWeapon(currentWeapon));				
					}
				}
				if (Input.GetButtonDown("Weapon6")){
					if (weaponsList[6]==1){
						currentWeapon=6;
						StartCoroutine(activeSelectedWeapon(currentWeapon));				
					}
				}
			}
			
			
			if (controllType==0){
				if (Input.GetButtonDown("Reload")){
					if (currentWeapon==2 || currentWeapon==5 || currentWeapon==6){
						if (isReolading==false){
							weapons[currentWeapon].BroadcastMessage("Reload");	
						}
					}
				}
				if (Input.GetButtonDown("Zoom")){
					if (currentWeapon==2 || currentWeapon==5 || currentWeapon==6){
						if (zooming==false){
							zooming=true;
							zoomWeapon();		
						} else {
							zooming=false;
							zoomWeapon();
						}
						
					}
				}
			}
		}	
	
	}
	
	/// <summary>
	/// Runs without pausing until its first yield, so an owned target is shown within the calling
	/// frame. While reloading, the request is dropped and only currentWeapon is reset.
	/// </summary>
	public IEnumerator activeSelectedWeapon (int weaponIndex) {
		currentWeapon=lastWeapon;
		if (isReolading==false){
			cameraPlayer.fieldOfView=originalFOW;
			// Example with seven entries: lastWeapon 2 and target 3 unowned with slot 4 owned. The
			// index steps to 4, the loop yields one frame, and then slot 4 is shown.
			if (weaponIndex!=-1 && weaponIndex<weaponsList.Length-1){
				// Steps away from lastWeapon toward an owned slot, one per frame; from lastWeapon
				// itself it steps down. With no step left (slot 1 going down, the last slot going
				// up) the search ends and the weapon shown stays.
				while (weaponsList[weaponIndex]==0){
					int stepFrom=weaponIndex;
					if (weaponIndex<weaponsList.Length-1){
						if (weaponIndex>lastWeapon){
							weaponIndex++;
						}
						if (weaponIndex<=lastWeapon && weaponIndex>1){
							weaponIndex--;
						}
					}
					if (weaponIndex==stepFrom) break;
					yield return null;
				}
			}
			// Hiding everything leaves lastWeapon unchanged, so currentWeapon falls back to the
			// previous slot.
			if (weaponIndex==-1){
				for (int i=0;i<weapons.Length;i++){
	   				weapons[i].SetActive(false);
	   			}
			}
			if (weaponIndex>-1 && weaponIndex<weaponsList.Length){
				// If the target is still unowned after the search, nothing changes and the
				// previous weapon stays shown.
				if (weaponsList[weaponIndex]==1){
					for (int i=0;i<weapons.Length;i++){
		   				weapons[i].SetActive(false);
		   			}
		   			weapons[weaponIndex].SetActive(true);
		   			lastWeaponIndex=lastWeapon;
		   			lastWeapon=weaponIndex;
		   			transform.root.BroadcastMessage("setGUIWeaponIcon",weaponIndex);
				}	
			}
			currentWeapon=lastWeapon;
		}
	}
	
	/// <summary>
	/// _index is a direction, +1 or -1, with the same bounds as scrolling. Unlike Update, it does
	/// not check Time.timeScale.
	/// </summary>
	public void selectWeaponTouch (int _index){
		if (isReolading==false && currentWeapon!=-1 && lockWeapon==false){
			if (_index==1 && currentWeapon<weapons.Length-1){
				currentWeapon++;
				StartCoroutine(activeSelectedWeapon(currentWeapon));
			}
			if (_index==-1 && currentWeapon>1){
				currentWeapon--;
				StartCoroutine(activeSelectedWeapon(currentWeapon));
			}
		}
	}
	
	/// <summary>
	/// While zoomed, the field of view returns to normal during a reload and back to 35 afterwards,
	/// and zooming itself is left unchanged.
	/// </summary>
	public void fcIsReolading (bool _value) {
		isReolading=_value;
		if (zooming==true && isReolading==true){
			cameraPlayer.fieldOfView=originalFOW;	
		} else if (zooming==true) {
			cameraPlayer.fieldOfView=35;			
		}
	}
	
	public void setControll (int _controllType){
		controllType=_controllType;
	}
	
	public void zoomWeapon (){
		if (zooming==true){
			cameraPlayer.fieldOfView=35;			
		}else{
			cameraPlayer.fieldOfView=originalFOW;
		}
	}
	
	/// <summary>
	/// Toggles the zoom like the Zoom button but skips Update's reload and lock checks.
	/// </summary>
	public void touchZoomWeapon (){
		if (currentWeapon==2 || currentWeapon==5 || currentWeapon==6){
			if (zooming==false){
				zooming=true;
				zoomWeapon();		
			} else {
				zooming=false;
				zoomWeapon();
			}
			
		}
	}
	
	public void fcRealoadActualWeapon (){
		if (currentWeapon==2 || currentWeapon==5 || currentWeapon==6){
			if (isReolading==false){
				weapons[currentWeapon].BroadcastMessage("Reload");	
			}
		}
	}
	
	/// <summary>
	/// Only the first pickup of a slot marks it owned and switches to it.
	/// </summary>
	public void fcPickedWeapon (int _index){
		if (weaponsList[_index]!=1){
			currentWeapon = _index;
			weaponsList[_index]=1;
			StartCoroutine(activeSelectedWeapon(_index));
		}
	}
	public void fcDisableWeaponsObject (){
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Slot 0 counts as owned only while weapons are disabled. It is selected with switching
	/// locked, and saveLastWeapon keeps the slot to return to.
	/// </summary>
	public void disableWeapons (){
		fcLockWeapon(true);
		saveLastWeapon=lastWeapon;
		weaponsList[0]=1;
		currentWeapon = 0;
		StartCoroutine(activeSelectedWeapon(currentWeapon));
		
	}
	
	/// <summary>
	/// Slot 0 is made unowned again and the saved slot becomes lastWeapon before the coroutine
	/// starts, so the saved slot is reselected.
	/// </summary>
	public void enableWeapons (){
		lastWeapon=saveLastWeapon;
		currentWeapon=lastWeapon;
		weaponsList[0]=0;
		StartCoroutine(activeSelectedWeapon(currentWeapon));
		fcLockWeapon(false);
	}
	
	public void fcLockWeapon (bool _lock){
		lockWeapon=_lock;
	}
	
	/// <summary>
	/// Drops ownership of the current slot and returns to the one shown before it. While
	/// lastWeaponIndex is still its initial -1, every weapon is hidden instead.
	/// </summary>
	public void hideAndSelectNext(){
		weaponsList[currentWeapon]=0;
			StartCoroutine(activeSelectedWeapon(lastWeaponIndex));
	}
	
	/// <summary>
	/// Writes the same state under up to three prefixes: level name plus save point, then a single
	/// space if continuePlayData is 1, then savedContinue. Each later write follows a short wait.
	/// </summary>
	public IEnumerator  	fcSaveGame (int _point){
		fcSaveState(Application.loadedLevelName+_point);
		yield return new WaitForSeconds (0.1f);
		continuePlay=PlayerPrefs.GetInt("continuePlayData",0);
		if (continuePlay==1){
			fcSaveState(" ");
		}
		yield return new WaitForSeconds (0.05f);
		fcSaveState("savedContinue");
	}
	
	/// <summary>
	/// The prefix goes after the name for the hit points and the two indices, but before it for the
	/// rest. fcLoadGame builds its keys the same way, so both must change together.
	/// </summary>
	public void  	fcSaveState (string _saveString){
		
		PlayerPrefs.SetInt("hitPointsPlayer"+_saveString,playerDamageRecevier.pdr.hitPoints);
		
		PlayerPrefs.SetInt("lastPlayerWeapon"+_saveString,currentWeapon);
		PlayerPrefs.SetInt("lastWeaponIndex"+_saveString,lastWeaponIndex);
		PlayerPrefs.SetInt(_saveString+"ak47Clip",ak47Clip);
		PlayerPrefs.SetInt(_saveString+"ak47Bulletsleft",ak47Bulletsleft);
		PlayerPrefs.SetInt(_saveString+"grenadeLeft",grenadeLeft);
		PlayerPrefs.SetInt(_saveString+"bombLeft",bombLeft);
		
		PlayerPrefs.SetInt(_saveString+"cz75Clip",cz75Clip);
		PlayerPrefs.SetInt(_saveString+"cz75Bulletsleft",cz75Bulletsleft);
		
		PlayerPrefs.SetInt(_saveString+"shotgunClip",shotgunClip);
		PlayerPrefs.SetInt(_saveString+"shotgunBulletsleft",shotgunBulletsleft);
		
		PlayerPrefs.SetInt(_saveString+"lastWeapon",lastWeapon);
		
		PlayerPrefsX.SetIntArray(_saveString+"weaponsList",weaponsList);
		
	}


	/// <summary>
	/// continuePlayData 1, the default here, selects the single-space prefix. Otherwise
	/// DatafromMenuLoadFirst 1 selects level name plus save point, and any other value selects
	/// savedContinue.
	/// </summary>
	public void  fcLoadGame (int _point){
		
		continuePlay=PlayerPrefs.GetInt("continuePlayData",1);
		fromMenuLoadFirst=PlayerPrefs.GetInt("DatafromMenuLoadFirst",0);
		if (continuePlay==0){
			if (fromMenuLoadFirst==1){
				prefsString=Application.loadedLevelName+_point;
			} else {
				prefsString="savedContinue";
			}
		} else {
			prefsString=" ";
		}
		
		// If the key is missing, the current hit points are kept.
		playerDamageRecevier.pdr.hitPoints=PlayerPrefs.GetInt("hitPointsPlayer"+prefsString,playerDamageRecevier.pdr.hitPoints);
		currentWeapon=PlayerPrefs.GetInt("lastPlayerWeapon"+prefsString,-1);
		lastWeaponIndex=PlayerPrefs.GetInt("lastWeaponIndex"+prefsString,0);
		ak47Clip=PlayerPrefs.GetInt(prefsString+"ak47Clip",0);
		ak47Bulletsleft=PlayerPrefs.GetInt(prefsString+"ak47Bulletsleft",0);
		grenadeLeft=PlayerPrefs.GetInt(prefsString+"grenadeLeft",0);
		bombLeft=PlayerPrefs.GetInt(prefsString+"bombLeft",0);
		cz75Clip=PlayerPrefs.GetInt(prefsString+"cz75Clip",0);
		cz75Bulletsleft=PlayerPrefs.GetInt(prefsString+"cz75Bulletsleft",0);
		shotgunClip=PlayerPrefs.GetInt(prefsString+"shotgunClip",0);
		shotgunBulletsleft=PlayerPrefs.GetInt(prefsString+"shotgunBulletsleft",0);
		lastWeapon=PlayerPrefs.GetInt(prefsString+"lastWeapon",0);
		
		weaponsList=PlayerPrefsX.GetIntArray(prefsString+"weaponsList",0,7);
		StartCoroutine(activeSelectedWeaponOnStart(currentWeapon));
		
	}
	
	/// <summary>
	/// Makes the same selection as activeSelectedWeapon but keeps the loaded lastWeaponIndex
	/// instead of overwriting it.
	/// </summary>
	public IEnumerator activeSelectedWeaponOnStart (int weaponIndex) {
		currentWeapon=lastWeapon;
		if (isReolading==false){
			cameraPlayer.fieldOfView=originalFOW;
			if (weaponIndex!=-1 && weaponIndex<weaponsList.Length-1){
				while (weaponsList[weaponIndex]==0){
					int stepFrom=weaponIndex;
					if (weaponIndex<weaponsList.Length-1){
						if (weaponIndex>lastWeapon){
							weaponIndex++;
						}
						if (weaponIndex<=lastWeapon && weaponIndex>1){
							weaponIndex--;
						}
					}
					if (weaponIndex==stepFrom) break;
					yield return null;
				}
			}
			if (weaponIndex==-1){
				for (int i=0;i<weapons.Length;i++){
	   				weapons[i].SetActive(false);
	   			}
			}
			if (weaponIndex>-1 && weaponIndex<weaponsList.Length){
				if (weaponsList[weaponIndex]==1){
					for (int i=0;i<weapons.Length;i++){
		   				weapons[i].SetActive(false);
		   			}
		  			 weapons[weaponIndex].SetActive(true);
		   			lastWeapon=weaponIndex;
		   			transform.root.BroadcastMessage("setGUIWeaponIcon",weaponIndex);
				}	
			}
			currentWeapon=lastWeapon;
		}
	}


	
	
	
	public void fcIsFiring (bool _firing) {
		isFiring=_firing;
	}
}
