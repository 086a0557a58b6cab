using UnityEngine;

[System.Serializable]
public class addHealth : MonoBehaviour {

		public int amout;
		public bool entered;
		public AudioClip pickSound;
		public GameObject entityObject;
		public int picked;
		public Collider playerOther;
		//more precision for playerEnter
		public bool inPlayerSight;
		public bool playerEnter;
		
		//for savingStuff
		public string id;
		public string id2;
	
		public addHealth () {
	// Default heal is 50 hit points.
	amout = 50;
	}
	
		public virtual void Awake (){//get id
		// Same position-based save id as doors; packs sharing x and z share saved state.
		this.id = this.transform.position.x.ToString ();
		this.id2 = this.transform.position.z.ToString ();
	}
	
		public virtual void Start (){}
	
		public virtual void Update (){
		// Retries every frame while the player stays inside, so a pack skipped on entry is taken
		// once health drops, it is seen, or reloading and zooming end.
		if (playerEnter)
		this.pickIt ();
	}
	
	
	
		public virtual void OnTriggerEnter (Collider other){
		if (other.CompareTag ("Player") && picked==0){
		this.playerOther = other;
		this.playerEnter = true;	
		if (weaponManager.wm.isReolading==false && weaponManager.wm.zooming==false){
		weaponManager.wm.playerEnteredItem=true;
		// inPlayerSight is set only through fcInPlayerSight, so a pack that is never seen is never
		// taken.
		if (this.entered==false && this.inPlayerSight){
		// At full health the pack stays.
		if (playerDamageRecevier.pdr.hitPoints<playerDamageRecevier.pdr.origHitPoints){
		playerDamageRecevier.pdr.AddHealth (this.amout);
		this.entered = true;
		// picked = 1 blocks every later pick path and is the value saved.
		this.picked = 1;
		AudioSource.PlayClipAtPoint (this.pickSound, this.transform.position);
		// adition destroy the rigidbody too, so no collider events and no trigger
		Destroy (this.rigidbody);
		this.fcHideObject ();
		}
		}
		}
		}
	}
		//add pick
		public virtual void pickIt (){
		if (playerEnter && picked==0){
		this.playerEnter = true;	
		if (weaponManager.wm.isReolading==false && weaponManager.wm.zooming==false){
		weaponManager.wm.playerEnteredItem=true;
		if (this.entered==false && this.inPlayerSight){
		if (playerDamageRecevier.pdr.hitPoints<playerDamageRecevier.pdr.origHitPoints){
		playerDamageRecevier.pdr.AddHealth (this.amout);
		this.entered = true;
		this.picked = 1;
		AudioSource.PlayClipAtPoint (this.pickSound, this.transform.position);
		// Stops Update from calling pickIt again.
		this.playerEnter = false;
		// adition destroy the rigidbody too, so no collider events and no trigger
		Destroy (this.rigidbody);
		this.fcHideObject ();
		}
		}
		}
		}
	}
	
		public virtual void OnTriggerExit (Collider other){
		if (other.CompareTag ("Player") && picked ==0){
		this.playerEnter = false;
		weaponManager.wm.playerEnteredItem=false;
		// Leaving resets sight, so the pack must be seen again after re-entry.
		this.inPlayerSight = false;
		}
	}
	
		public virtual void fcInPlayerSight (){
		this.inPlayerSight = true;
	}
		public virtual void fcHideObject (){
		weaponManager.wm.playerEnteredItem = false;
		Destroy (((Rigidbody) this.gameObject.GetComponent (typeof(Rigidbody))));
		Destroy (((BoxCollider)this.entityObject.GetComponent (typeof(BoxCollider))));
		// The object is hidden, not destroyed, so fcSaveGame can still record picked, also after a
		// load.
		this.entityObject.renderer.enabled = false;
	}
	
		public virtual void fcSaveGame (int point){
		//save transform.position
		PlayerPrefsX.SetVector3 (Application.loadedLevelName + point + this.id + this.id2 + "position", this.transform.position);
		
		//save transform rotation
		PlayerPrefsX.SetQuaternion (Application.loadedLevelName + point +  this.id + this.id2 + "rotation",this.transform.rotation);
		
		//save picked
		PlayerPrefs.SetInt(Application.loadedLevelName + point +this.id + this.id2 + "picked", this.picked);
	}
	
		public virtual void fcLoadGame (int point){
		// Missing keys fall back to the current position and rotation.
		this.transform.position = PlayerPrefsX.GetVector3 (Application.loadedLevelName + point + this.id + this.id2 + "position", this.transform.position);
		//vector3 of Rotation
		this.transform.rotation = PlayerPrefsX.GetQuaternion (Application.loadedLevelName + point + this.id + this.id2 + "rotation",this.transform.rotation);
		this.picked = PlayerPrefs.GetInt (Application.loadedLevelName + point + this.id + this.id2 + "picked", 0);
		// Hidden as when taken, not destroyed, so each later save still writes it as picked.
		if (this.picked==1)
		this.fcHideObject ();
	}
}
