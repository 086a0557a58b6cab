/*
 * Lets the player take a shotgun from the level, adding shells or a clip to the shotgun counters
 * on weaponManager.wm, and saves or restores whether it was taken. Entering the trigger stores the
 * collider and sets playerEnter, and Update then calls pickIt each frame until the pick succeeds
 * or the player leaves. The pick needs inPlayerSight, set through fcInPlayerSight, and a manager
 * that is neither reloading nor zooming. After a pick the HUD is redrawn, a sound plays and
 * fcDeactiveObject hides the object, and save keys join the level name, save point and position
 * strings from Awake.
 */
using UnityEngine;

[System.Serializable]
public class shotgunPickUp : MonoBehaviour
{
	public AudioClip pickSound;

	public int positionInInventory;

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

	public shotgunPickUp()
	{
		positionInInventory = 2;
	}

	public virtual void Awake()
	{
		// Taken before fcLoadGame can move the object, so the save keys stay the same across
		// loads.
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
					// Already seen: taken at once, with its shells and counters, as pickIt does.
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
				// Clip count before the pick. With 0 shells and a clip of 0 or more, shells become
				// 2; otherwise one clip is added, e.g. clip 1 and 1 shell give clip 2.
				int newAmmo = weaponManager.wm.shotgunClip;
				if (weaponManager.wm.shotgunClip == 0 && weaponManager.wm.shotgunBulletsleft == 0)
				{
					weaponManager.wm.shotgunBulletsleft = 2;
				}
				else if (weaponManager.wm.shotgunClip > 0 && weaponManager.wm.shotgunBulletsleft == 0)
				{
					weaponManager.wm.shotgunBulletsleft = 2;
				}
				else
				{
					weaponManager.wm.shotgunClip = newAmmo + 1;
				}
				// Both counters are redrawn on every pick, whatever currentWeapon is.
				hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.shotgunBulletsleft);
				hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.shotgunClip);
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
	/// "L1412.5-3picked".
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
		// A missing picked entry reads as 0, which leaves the shotgun in place.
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
		// Removing the Rigidbody and turning off the collider stops physics and trigger events;
		// only akObject's renderer is hidden.
		Destroy(((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))));
		gameObject.collider.enabled = false;
		akObject.renderer.enabled = false;
	}

	public virtual void Main()
	{
	}
}
