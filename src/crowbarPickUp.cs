/*
 * Lets the player pick up a crowbar into the inventory position held in positionInInventory
 * (default 1) when inside its trigger, flagged as seen by fcInPlayerSight, and the weapon manager
 * is not reloading or zooming. The pickup runs straight from OnTriggerEnter if sight is already
 * set, or from pickIt, which Update calls every frame while playerEnter holds. Either path plays
 * the sound, sets picked to 1 and hides the object; no ammo is involved.
 */
using System;
using UnityEngine;

[Serializable]
public class crowbarPickUp : MonoBehaviour
{
	public AudioClip pickSound;
	public int positionInInventory = 1;
	public int picked;
	public string id;
	public string id2;
	public bool inPlayerSight;
	public bool playerEnter;

	public virtual void  Awake()
	{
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
			playerEnter = true;
			if ((!weaponManager.wm.isReolading) && (!weaponManager.wm.zooming))
			{
				weaponManager.wm.playerEnteredItem = true;
				if (inPlayerSight)
				{
					// This path leaves playerEnter set, so Update keeps calling pickIt; its picked
					// test stops a second pickup.
					weaponManager.wm.fcPickedWeapon(positionInInventory);
		
					AudioSource.PlayClipAtPoint(pickSound, transform.position);
					picked = 1;
		
					fcDeactiveObject();
				}
			}
		}
	}

	public virtual void  pickIt()
	{
		if (playerEnter && (picked == 0) && (!weaponManager.wm.isReolading) && (!weaponManager.wm.zooming))
		{
			weaponManager.wm.playerEnteredItem = true;
			if (inPlayerSight)
			{
				weaponManager.wm.fcPickedWeapon(positionInInventory);
		
				AudioSource.PlayClipAtPoint(pickSound, transform.position);
				picked = 1;
				// Clearing playerEnter stops the per-frame Update calls.
				playerEnter = false;
	
				fcDeactiveObject();
			}
		}
	}

	public virtual void  fcSaveGame(int point)
	{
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
			// A crowbar saved as picked is hidden on load as when taken, not destroyed, so each
			// later save still writes it as picked.
			fcDeactiveObject();
		}
	}

	public virtual void  OnTriggerExit(Collider other)
	{
		if ((other.CompareTag("Player")) && (picked == 0))
		{
			weaponManager.wm.playerEnteredItem = false;
			// Leaving resets sight and playerEnter, so pickIt stops being polled.
			inPlayerSight = false;
			playerEnter = false;
		}
	}

	public virtual void  fcDeactiveObject()
	{
		weaponManager.wm.playerEnteredItem = false;
		// Only the root's collider and renderer are turned off, and the Rigidbody is removed so
		// physics no longer acts on the hidden crowbar.
		Destroy((Rigidbody) gameObject.GetComponent(typeof(Rigidbody)));
		gameObject.collider.enabled = false;
		gameObject.renderer.enabled = false;
	}

	public virtual void  fcInPlayerSight()
	{
		inPlayerSight = true;
	}
}
