/*
 * Opens or closes a door when the player is inside this trigger and either ends a touch on the use
 * icon or presses Use. The press is sent as fcOpenDoor to the door. Only when the door was neither
 * locked nor moving does this class also broadcast fcDoorOpen to its children and toggle
 * doorOpened, which keeps those flags in step with the door. An enemy entering while doorOpened is
 * true sets ifSomethingInside, and that blocks every press until an enemy leaves.
 */
using UnityEngine;

[System.Serializable]
public class doorTrigger : MonoBehaviour {

		public int platformType;
		public GUITexture useIcon;
		public bool iconActiveted;
		public bool doorOpened;
		public Transform doorObject;
		public bool ifSomethingInside;
	
		public virtual void Start (){
	}
	
		public virtual void Update (){
		do{
		if (iconActiveted) 
		if (!ifSomethingInside){
		// A locked or swinging door ignores the press, so only a free door flips the flags.
		doorOne door = (doorOne) doorObject.GetComponent (typeof(doorOne));
		// Read before the message is sent, so it reflects the door's state before this press.
		bool doorFree = !door.locked && !door.opening;
		int count = Input.touchCount;
        for(int i = 0;i<count;i++){
        Touch touch = Input.GetTouch(i);
        if (useIcon.HitTest (touch.position))
        if (touch.phase == TouchPhase.Ended){
        doorObject.SendMessage ("fcOpenDoor");
		if (doorFree){
		this.transform.BroadcastMessage ("fcDoorOpen");
		this.fcDoorOpened ();
		}
		// Returning after the first matching touch skips the Use button check in the same frame,
		// so one frame never sends two presses.
		return;
		}
		}
		if (Input.GetButtonDown ("Use")){
		doorObject.SendMessage ("fcOpenDoor");
		if (doorFree){
		this.transform.BroadcastMessage ("fcDoorOpen");
		this.fcDoorOpened ();
		}
		}
		}
		}while(false);
	}
	
		public virtual void OnTriggerEnter (Collider other){
		if (other.CompareTag ("Player")){
		this.transform.root.BroadcastMessage ("disableGUIShowIcon", true);
		this.iconActiveted = true;
		}
		// An enemy only counts while the door is open, but any enemy leaving clears the flag.
		if (other.CompareTag ("Enemy"))
		if (doorOpened)
		this.ifSomethingInside = true;
	}
		public virtual void OnTriggerExit (Collider other){
		if (other.CompareTag ("Player")){
		this.transform.root.BroadcastMessage ("disableGUIShowIcon", false);
		this.iconActiveted = false;		
		}
		if (other.CompareTag ("Enemy"))
		this.ifSomethingInside = false;
	}
	
		public virtual void setControll (int _platform){
		this.platformType = _platform;
	}
	
			public virtual void fcSetUseIcon (GUITexture _icon){
				this.useIcon=	_icon;
		}
	
		/// <summary>
		/// Flips the flag; called only for a press the door acts on.
		/// </summary>
		public virtual void fcDoorOpened (){
				if (this.doorOpened==false)
						this.doorOpened = true;
				else
						this.doorOpened = false;		
		}
}
