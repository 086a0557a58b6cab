/*
 * Lets the player take a grenade from the level, adding clips to weaponManager.wm.grenadeLeft, and
 * saves or restores whether it was taken. Entering the trigger sets playerEnter, and Update calls
 * PickIt each frame while it stays set. The grenade is taken only after fcInPlayerSight has set
 * inPlayerSight and while the manager is neither reloading nor zooming. Taking it plays a sound
 * and hides both this object and meshObject through fcDeactiveObject, and save keys join the level
 * name, the save point and the position strings from Awake.
 */
using UnityEngine;

[System.Serializable]
public class granadePickUp : MonoBehaviour
{
	public AudioClip pickSound;

	public int positionInInventory;

	/// <summary>
	/// Grenades added per pickup; 1 by default.
	/// </summary>
	public int clips;

	public int weaponClips;

	public int picked;

	public string id;

	public string id2;

	public GameObject meshObject;

	public bool inPlayerSight;

	public bool playerEnter;

	public granadePickUp()
	{
		positionInInventory = 3;
		clips = 1;
	}

	public virtual void Awake()
	{
		// Fixed in Awake, before fcLoadGame can move the object, so the keys stay the same between
		// saves and loads.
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
			PickIt();
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			playerEnter = true;
			// While reloading or zooming only playerEnter is set, so Update keeps retrying PickIt
			// until those end or the player leaves.
			if (!weaponManager.wm.isReolading && !weaponManager.wm.zooming)
			{
				weaponManager.wm.playerEnteredItem = true;
				if (inPlayerSight)
				{
					// Already seen: taken at once, with the counter redrawn, as PickIt does.
					PickIt();
				}
			}
		}
	}

	public virtual void PickIt()
	{
		// Neither this method nor OnTriggerEnter checks picked; after a pick the disabled
		// colliders keep new trigger events from arriving.
		if (playerEnter && !weaponManager.wm.isReolading && !weaponManager.wm.zooming)
		{
			weaponManager.wm.playerEnteredItem = true;
			if (inPlayerSight)
			{
				weaponManager.wm.fcPickedWeapon(positionInInventory);
				weaponClips = weaponManager.wm.grenadeLeft;
				// Adds clips to the current count, e.g. 2 grenades left and clips 1 give 3.
				weaponManager.wm.grenadeLeft = weaponClips + clips;
				// The counter is redrawn only when currentWeapon is 3.
				if (weaponManager.wm.currentWeapon == 3)
				{
					hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.grenadeLeft);
				}
				AudioSource.PlayClipAtPoint(pickSound, transform.position);
				picked = 1;
				// Cleared so Update stops retrying; fcDeactiveObject clears it again.
				playerEnter = false;
				fcDeactiveObject();
			}
		}
	}

	public virtual void fcDeactiveObject()
	{
		weaponManager.wm.playerEnteredItem = false;
		Destroy(((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))));
		gameObject.collider.enabled = false;
		gameObject.renderer.enabled = false;
		// Both this object and meshObject lose collider and renderer, so neither blocks nor shows
		// after the pick.
		meshObject.gameObject.collider.enabled = false;
		meshObject.gameObject.renderer.enabled = false;
		playerEnter = false;
	}

	public virtual void fcInPlayerSight()
	{
		inPlayerSight = true;
	}

	public virtual void fcSaveGame(int point)
	{
		PlayerPrefsX.SetVector3(Application.loadedLevelName + point + id + id2 + "position", transform.position);
		PlayerPrefsX.SetQuaternion(Application.loadedLevelName + point + id + id2 + "rotation", transform.rotation);
		PlayerPrefs.SetInt(Application.loadedLevelName + point + id + id2 + "picked", picked);
	}

	/// <summary>
	/// A picked value of 1 hides the object as taking it does. A missing entry counts as not picked.
	/// </summary>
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

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player") && picked == 0)
		{
			weaponManager.wm.playerEnteredItem = false;
			// Sight is cleared, so a later entry waits for fcInPlayerSight again.
			inPlayerSight = false;
			playerEnter = false;
		}
	}

	public virtual void Main()
	{
	}
}
