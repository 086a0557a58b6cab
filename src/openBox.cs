/*
 * A door or box lid that opens and closes by animation and remembers whether it is open across
 * saves. Awake builds a position-based id. fcOpenDoor opens or closes it with an animation clip,
 * and the opening flag blocks a second run while one is in progress. fcSaveGame and fcLoadGame
 * store and restore toOpen under a PlayerPrefs key built from the level name, the save point and
 * that id.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class openBox : MonoBehaviour
{
	public AnimationClip doorAnimationOpen;
	public AnimationClip doorAnimationClose;
	public int opened;
	public bool locked;
	public bool opening;
	public AudioClip doorSound;
	public AudioClip lockledSoundDoor;
	public AudioSource doorAudioSource;
	public float animationSpeed = 1f;
	public bool tutorialInfoDoor;
	public string id;
	public string id2;
	public int loaded;
	public int toOpen;
	public Transform rootObject;
	
	public virtual void Awake()
	{
		// The root object's x and z positions form the save key, so two doors under one root share
		// a key.
		this.id = this.rootObject.transform.position.x.ToString();
		this.id2 = this.rootObject.transform.position.z.ToString();
	}
	
	public virtual void Start()
	{
		this.doorAudioSource = (AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
	}
	
	public virtual void Update()
	{
	}
	
	public virtual IEnumerator fcOpenDoor()
	{
		// When locked, the else branch only plays the locked sound, and only if nothing is already
		// playing.
		if (!this.locked)
		{
			if (!this.opening)
			{
				if (this.doorSound != null)
				{
					this.doorAudioSource.clip = this.doorSound;
				}
				if (this.opened == 0)
				{
					// The BoxCollider is removed one second after opening starts, and closing does
					// not restore it.
					this.StartCoroutine(this.DestroyBox());
					if (this.tutorialInfoDoor)
					{
						this.transform.root.BroadcastMessage("tutorialInfoDoorEnd", SendMessageOptions.DontRequireReceiver);
					}
					this.opening = true;
					if (this.doorSound != null)
					{
						this.audio.Play();
					}
					this.animation[this.doorAnimationOpen.name].speed = this.animationSpeed;
					this.animation.Play(this.doorAnimationOpen.name);
					yield return new WaitForSeconds(this.doorAnimationOpen.length);
					this.opened = 1;
					// toOpen is set only here, so a save made after the door is closed still
					// records 1.
					this.toOpen = 1;
					this.opening = false;
				}
				else if (this.doorAnimationClose != null)
				{
					this.opening = true;
					this.audio.Play();
					this.animation[this.doorAnimationClose.name].speed = this.animationSpeed;
					this.animation.Play(this.doorAnimationClose.name);
					yield return new WaitForSeconds(this.doorAnimationClose.length);
					this.opened = 0;
					this.opening = false;
				}
			}
		}
		else if (!this.audio.isPlaying && this.lockledSoundDoor != null)
		{
			this.doorAudioSource.clip = this.lockledSoundDoor;
			this.audio.Play();
		}
	}
	
	public virtual void fcSaveGame(int point)
	{
		// For example, level "lvl", point 2, x 3.5 and z -1 give the key "lvl23.5-1opened".
		PlayerPrefs.SetInt(Application.loadedLevelName + point + this.id + this.id2 + "opened", this.toOpen);
	}
	
	public virtual IEnumerator fcLoadGame(int _point)
	{
		// The loaded guard means only the first call reads the save; later calls return at once.
		if (this.loaded == 0)
		{
			this.loaded = 1;
			this.toOpen = PlayerPrefs.GetInt(Application.loadedLevelName + _point + this.id + this.id2 + "opened", 0);
			if (this.toOpen == 1)
			{
				this.StartCoroutine(this.fcOpenDoor());
				// Audio is muted for two seconds so the restored door opens silently.
				this.audio.mute = true;
				yield return new WaitForSeconds(2);
				this.audio.mute = false;
			}
		}
	}
	
	public virtual IEnumerator DestroyBox()
	{
		yield return new WaitForSeconds(1);
		Destroy((BoxCollider)this.gameObject.GetComponent(typeof(BoxCollider)));
	}
	
	public virtual void Main()
	{
	}
}
