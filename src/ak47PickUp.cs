/*
 * Lets the player take an AK-47 lying in the level once they are inside its trigger,
 * fcInPlayerSight has flagged it as seen, and the weapon manager is neither reloading nor zooming.
 * Entering sets playerEnter, and Update then retries pickIt each frame until those conditions
 * hold. A pickup adds the weapon, merges its ammo, plays a sound and hides the object. The picked
 * flag (0 or 1) blocks repeats and is saved and loaded with the transform.
 */
using System;
using UnityEngine;

[Serializable]
public class ak47PickUp : MonoBehaviour
{
	public AudioClip pickSound;
	public int positionInInventory = 2;
	public int picked;
	public string id;
	public string id2;
	public bool inPlayerSight;
	public bool entered;
	public bool playerEnter;
	public GameObject akObject;
	public GameObject akObject2;
	public Collider playerOther;
	public int weaponClips;
	public int bulletsLeft;

	public virtual void  Awake()
	{
		// Set only here, from the spawn x and z, so save keys stay fixed even after fcLoadGame
		// moves the object.
		id = transform.position.x.ToString();
		id2 = transform.position.z.ToString();
	}

	public virtual void  Start()
	{
	
	}

	public virtual void  Update()
	{
		if (playerEnter)
		{
			pickIt();
		}
	}

	public virtual void  OnTriggerEnter(Collider other)
	{
		if ((other.CompareTag("Player")) && (picked == 0))
		{
			playerOther = other;
			playerEnter = true;
			if ((!weaponManager.wm.isReolading) && (!weaponManager.wm.zooming))
			{
				weaponManager.wm.playerEnteredItem = true;
				entered = true;
				if (inPlayerSight)
				{
					// Already seen: taken at once, with its ammo and counters, as pickIt does.
					pickIt();
				}
			}
		}
	}

	public virtual void  pickIt()
	{
		if (playerEnter)
		{
			if ((!weaponManager.wm.isReolading) && (!weaponManager.wm.zooming))
			{
				weaponManager.wm.playerEnteredItem = true;
				entered = true;
				if (inPlayerSight && (picked == 0))
				{
					picked = 1;
					playerEnter = false;
					weaponManager.wm.fcPickedWeapon(positionInInventory);
					weaponClips = weaponManager.wm.ak47Clip;
					bulletsLeft = weaponClips;

					// Ammo merge from the manager's counters: with no bullets left the magazine is
					// set to 40 and clips stay as they are, otherwise one clip is added. E.g. clip
					// 3 and bullets 12 give clip 4; clip 2 and bullets 0 give 40 bullets and clip
					// 2.
					if ((weaponManager.wm.ak47Clip == 0) && (weaponManager.wm.ak47Bulletsleft == 0))
						weaponManager.wm.ak47Bulletsleft = 40;
					else if ((weaponManager.wm.ak47Clip > 0) && (weaponManager.wm.ak47Bulletsleft == 0))
						weaponManager.wm.ak47Bulletsleft = 40;
					else 
						weaponManager.wm.ak47Clip = weaponClips + 1;
	
					// The HUD is redrawn only while weapon 2 is the current weapon.
					if (weaponManager.wm.currentWeapon == 2)
					{
						hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.ak47Bulletsleft);
						hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.ak47Clip); 
					}
	
					AudioSource.PlayClipAtPoint(pickSound, transform.position);
					weaponManager.wm.playerEnteredItem = false;
					fcDeactiveObject();
				}
			}
		}
	}

	public virtual void  OnTriggerExit(Collider other)
	{
		if ((other.CompareTag("Player")) && (picked == 0))
		{
			// Leaving clears sight, so coming back needs another fcInPlayerSight call before the
			// weapon can be taken.
			playerEnter = false;
			weaponManager.wm.playerEnteredItem = false;
			inPlayerSight = false;
		}
	}

	public virtual void  fcInPlayerSight()
	{
		inPlayerSight = true;
	}

	public virtual void  fcSaveGame(int point)
	{
		// Key example: level L, point 3, id 12.5 and id2 -4 give L312.5-4position.
		PlayerPrefsX.SetVector3(Application.loadedLevelName + point + id + id2 + "position", transform.position);
		PlayerPrefsX.SetQuaternion(Application.loadedLevelName + point + id + id2 + "rotation", transform.rotation);
		PlayerPrefs.SetInt(Application.loadedLevelName + point + id + id2 + "picked", picked);
	}

	public virtual void  fcLoadGame(int point)
	{
		transform.position = PlayerPrefsX.GetVector3(Application.loadedLevelName + point + id + id2 + "position", transform.position);
		transform.rotation = PlayerPrefsX.GetQuaternion(Application.loadedLevelName + point + id + id2 + "rotation", transform.rotation);
		picked = PlayerPrefs.GetInt(Application.loadedLevelName + point + id + id2 + "picked", 0);
		if (picked == 1)
		{ 
			// Hidden as when taken, not destroyed, so each later save still writes it as picked.
			fcDeactiveObject();
		}
	}

	public virtual void  fcDeactiveObject()
	{
		weaponManager.wm.playerEnteredItem = false;
		Destroy((Rigidbody) gameObject.GetComponent(typeof(Rigidbody)));
		gameObject.collider.enabled = false;
		akObject.renderer.enabled = false;
		akObject2.renderer.enabled = false;
	}
}
