/*
 * Runs a door's open and close animations and saves and restores whether it is open. fcOpenDoor is
 * a coroutine: on an unlocked, idle door it plays the open clip when opened is 0 and the close
 * clip otherwise, and it only updates opened and toOpen once the clip's length has passed. A
 * locked door only plays the locked sound. fcSaveGame writes toOpen under a key built from the
 * level name, save point and the door's x and z position. fcLoadGame reads that key once and, if
 * it is 1, replays the opening with the audio muted.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class doorOne : MonoBehaviour {

		public AnimationClip doorAnimationOpen;
		public AnimationClip doorAnimationClose;
		public int opened;
		public bool locked;
		public bool opening;
		public AudioClip doorSound;
		public AudioClip lockledSoundDoor;
		public AudioSource doorAudioSource;
		//adition
		public float animationSpeed = 1.0f;
		public bool tutorialInfoDoor;
		/// <summary>
		/// Filled in Awake from the x and z position, so two doors sharing x and z would share one
		/// save key.
		/// </summary>
		public string id;
		public string id2;
		
		//save load stuff
		public int loaded = 0;
		public int toOpen = 0;
		public Transform transformRoot;
		
		public virtual void Awake (){//get id
		this.id = this.transform.position.x.ToString ();
		this.id2 = this.transform.position.z.ToString ();
	}
	
		public virtual void Start (){
		doorAudioSource = (AudioSource) this.gameObject.GetComponent (typeof(AudioSource));
	}
	
		public virtual void Update (){}
		
		public virtual IEnumerator fcOpenDoor (){
		do{
		if (locked == false){
		if (opening==false){
		if (doorSound!=null)
		doorAudioSource.clip = doorSound;
		if (opened==0){
		if (tutorialInfoDoor==true)
		this.transform.root.BroadcastMessage ("tutorialInfoDoorEnd", SendMessageOptions.DontRequireReceiver);
		// Set before the yield, so calls made while the clip runs fail the opening check and do
		// nothing.
		opening = true;
		if (doorSound!=null)
		audio.Play();
		animation[doorAnimationOpen.name].speed = animationSpeed;
		animation.Play(doorAnimationOpen.name);
		yield return new WaitForSeconds(doorAnimationOpen.length);
		opened = 1;
		toOpen = 1;
		opening = false;
		}else{
		opening = true;
		audio.Play();
		animation[doorAnimationClose.name].speed = animationSpeed;
		animation.Play(doorAnimationClose.name);
		yield return new WaitForSeconds(doorAnimationClose.length);
		opened = 0;
		toOpen = 0;
		opening = false;
		}
		}
		}else{
		// Checked so that repeated presses on a locked door do not restart a sound that is already
		// playing.
		if (!audio.isPlaying){
		if (lockledSoundDoor!=null){
		doorAudioSource.clip = lockledSoundDoor;
		audio.Play();
		}
		}
		}
		}while(false);
	}
	
		public virtual void fcSaveGame (int point){
		PlayerPrefs.SetInt (Application.loadedLevelName + point + this.id + this.id2 + "opened", this.toOpen);
	}
	
		public virtual IEnumerator fcLoadGame (int point){
		// The loaded flag lets only the first call read the saved state.
		if (this.loaded==0){
		this.loaded = 1;
		this.toOpen = PlayerPrefs.GetInt (Application.loadedLevelName + point + this.id + this.id2 + "opened", 0);
		if (this.toOpen==1){
		StartCoroutine_Auto(this.fcOpenDoor());
		// Child components that have fcDoorOpen toggle their own flag to match the restored open
		// door.
		this.transform.BroadcastMessage ("fcDoorOpen" ,SendMessageOptions.DontRequireReceiver);
				// Muted for two seconds so the replayed opening is not heard during the load.
				audio.mute = true;
				yield return new WaitForSeconds (2);
				audio.mute = false;
		}
		}
        }
}
