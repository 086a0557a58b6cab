/*
 * Lets the player take a CZ75 pistol lying in the level, which adds ammo to the CZ75 counters on
 * weaponManager.wm, and saves or restores whether it was taken. Entering the trigger sets
 * playerEnter, and Update then calls pickIt every frame until the pick succeeds or the player
 * leaves. The pick only happens once fcInPlayerSight has set inPlayerSight and while the manager
 * is neither reloading nor zooming. Taking it plays a sound and hides the object through
 * fcDeactiveObject, and fcSaveGame and fcLoadGame store position, rotation and picked.
 */
using UnityEngine;

[System.Serializable]
public class cz75PickUp : MonoBehaviour
{
	public AudioClip pickSound;

	public int positionInInventory;

	/// <summary>
	/// 0 until taken, then 1, and stored as an int in the save.
	/// </summary>
	public int picked;

	public string id;

	public string id2;

	public bool inPlayerSight;

	public bool entered;

	public bool playerEnter;

	public GameObject akObject;

	/// <summary>
	/// Set by OnTriggerEnter before playerEnter becomes true, so pickIt always has a collider to
	/// check the tag of.
	/// </summary>
	public Collider playerOther;

	public int weaponClips;

	public cz75PickUp()
	{
		positionInInventory = 2;
	}

	public virtual void Awake()
	{
		// Taken in Awake, before fcLoadGame can move the object, so the save keys come from the
		// scene position and stay the same across saves and loads.
		id = transform.position.x.ToString();
		id2 = transform.position.z.ToString();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (playerEnter)
		{
			pickIt();
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player") && picked == 0)
		{
			playerOther = other;
			playerEnter = true;
			// While reloading or zooming only playerEnter is set, so Update keeps retrying pickIt
			// until those end or the player leaves.
			if (!weaponManager.wm.isReolading && !weaponManager.wm.zooming)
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

	public virtual void pickIt()
	{
		if (playerEnter && playerOther.CompareTag("Player") && picked == 0 && !weaponManager.wm.isReolading && !weaponManager.wm.zooming)
		{
			weaponManager.wm.playerEnteredItem = true;
			entered = true;
			if (inPlayerSight)
			{
				// Cleared first so Update stops calling pickIt after this pick.
				playerEnter = false;
				weaponManager.wm.fcPickedWeapon(positionInInventory);
				weaponClips = weaponManager.wm.cz75Clip;
				// With 0 bullets and a clip of 0 or more, the magazine refills to 15; otherwise
				// one clip is added, e.g. clip 2 and 7 bullets give clip 3 and 7 bullets.
				if (weaponManager.wm.cz75Clip == 0 && weaponManager.wm.cz75Bulletsleft == 0)
				{
					weaponManager.wm.cz75Bulletsleft = 15;
				}
				else if (weaponManager.wm.cz75Clip > 0 && weaponManager.wm.cz75Bulletsleft == 0)
				{
					weaponManager.wm.cz75Bulletsleft = 15;
				}
				else
				{
					weaponManager.wm.cz75Clip = weaponClips + 1;
				}
				// The counters are redrawn only when currentWeapon is 5; otherwise the HUD keeps
				// its numbers.
				if (weaponManager.wm.currentWeapon == 5)
				{
					hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.cz75Bulletsleft);
					hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.cz75Clip);
				}
				AudioSource.PlayClipAtPoint(pickSound, transform.position);
				picked = 1;
				weaponManager.wm.playerEnteredItem = false;
				fcDeactiveObject();
			}
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player") && picked == 0)
		{
			playerEnter = false;
			weaponManager.wm.playerEnteredItem = false;
			// Sight is cleared, so after the player enters again the pickup waits for
			// fcInPlayerSight once more.
			inPlayerSight = false;
		}
	}

	public virtual void fcInPlayerSight()
	{
		inPlayerSight = true;
	}

	/// <summary>
	/// The key uses point, not positionInInventory. For level "L1", point 4, x 12.5 and z -3 it is
	/// "L1412.5-3position".
	/// </summary>
	public virtual void fcSaveGame(int point)
	{
		PlayerPrefsX.SetVector3(Application.loadedLevelName + point + id + id2 + "position", transform.position);
		PlayerPrefsX.SetQuaternion(Application.loadedLevelName + point + id + id2 + "rotation", transform.rotation);
		PlayerPrefs.SetInt(Application.loadedLevelName + point + id + id2 + "picked", picked);
	}

	public virtual void fcLoadGame(int point)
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

	public virtual void fcDeactiveObject()
	{
		weaponManager.wm.playerEnteredItem = false;
		// Removing the Rigidbody and turning off the collider stops physics and further trigger
		// events; only akObject's renderer is hidden, so what is shown is akObject's mesh.
		Destroy(((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))));
		gameObject.collider.enabled = false;
		akObject.renderer.enabled = false;
	}

	public virtual void Main()
	{
	}
}
