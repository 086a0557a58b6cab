/*
 * Lets the player collect a bomb pickup that adds clips (default 1) to the weapon manager's bomb
 * count. Entering the trigger sets playerEnter, and Update starts the PickIt coroutine each frame
 * until fcInPlayerSight has flagged the bomb as seen and the manager is neither reloading nor
 * zooming. PickIt marks it picked, updates the count and HUD, then hides the object after 0.1 s.
 * The picked flag and the transform are saved and loaded under keys built from the spawn position.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class bombPickUp : MonoBehaviour
{
	public AudioClip pickSound;
	public int positionInInventory = 4;
	public int clips = 1;
	public int weaponClips;
	public int picked;
	public string id;
	public string id2;
	public GameObject meshObject;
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
			StartCoroutine(PickIt());
		}
	}

	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			playerEnter = true;
			if ((!weaponManager.wm.isReolading) && (!weaponManager.wm.zooming))
			{
				weaponManager.wm.playerEnteredItem = true;
				if (inPlayerSight)
				{
					// Already seen: taken at once, with the counter redrawn, as PickIt does.
					StartCoroutine(PickIt());
				}
			}
		}
	}

	public virtual IEnumerator  PickIt()
	{
		if (playerEnter && (!weaponManager.wm.isReolading) && (!weaponManager.wm.zooming))
		{
			weaponManager.wm.playerEnteredItem = true;
			if (inPlayerSight && (picked == 0))
			{
				picked = 1;
				weaponManager.wm.fcPickedWeapon(positionInInventory);
		
				weaponClips = weaponManager.wm.bombLeft;
				// E.g. bombLeft 2 with clips 1 becomes 3.
				weaponManager.wm.bombLeft = weaponClips + clips;
		
				weaponManager.wm.playerEnteredItem = false;
				AudioSource.PlayClipAtPoint(pickSound, transform.position);
				hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.bombLeft);
				// playerEnter stays true through this wait, so Update keeps starting PickIt; those
				// runs pass the outer check but stop at the picked test until fcDeactiveObject
				// clears playerEnter.
				yield return new WaitForSeconds(0.1f);
				fcDeactiveObject();
			}
		}
	}

	public virtual void  OnTriggerExit(Collider other)
	{
		if ((other.CompareTag("Player")) && (picked == 0))
		{
			weaponManager.wm.playerEnteredItem = false;
			// Leaving resets sight, so a later visit needs a new fcInPlayerSight call.
			inPlayerSight = false;
			playerEnter = false;
		}
	}

	public virtual void  fcInPlayerSight()
	{
		inPlayerSight = true;
	}

	public virtual void  fcDeactiveObject()
	{
		weaponManager.wm.playerEnteredItem = false;
		Destroy((Rigidbody) gameObject.GetComponent(typeof(Rigidbody)));
		gameObject.collider.enabled = false;
		gameObject.rigidbody.isKinematic = true;
		meshObject.gameObject.collider.enabled = false;
		meshObject.gameObject.renderer.enabled = false;
		// Cleared here so Update stops starting PickIt once the bomb is hidden.
		playerEnter = false;
	}

	public virtual void  fcSaveGame(int point)
	{
		// Keys join the level name, save point, spawn x and z from Awake, then a field suffix.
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
}
