/*
 * Redirects enemies that enter this trigger. If the door is open, it sets ifSomethingInside and
 * sends nextAIArea when that area is assigned. If the door is closed, it sends insideAIArea and
 * tells the enemy to stop. fcDoorOpen toggles doorOpened whenever a broadcast reaches it.
 */
using UnityEngine;

[System.Serializable]
public class doorTriggerBlockInside : MonoBehaviour {
        public bool doorOpened;
        public Transform nextAIArea;
        public Transform insideAIArea;
        public bool ifSomethingInside;
	
		public virtual void Start (){
	}
	
		public virtual void Update (){}
		
		public virtual void OnTriggerEnter (Collider other){
		if (other.CompareTag ("Player")){}
		if (other.CompareTag ("Enemy"))
		if (doorOpened){
		//someting inside- stay open
		ifSomethingInside = true;
		if (nextAIArea != null)
		other.SendMessageUpwards("fcSetnextAIPoints", nextAIArea);
		}else{
		//door closed close door behind- he is inside
		other.SendMessageUpwards("fcSetnextAIPoints", insideAIArea);
		other.SendMessageUpwards("fcStopAIDoor");
		}
	}
	
		public virtual void fcDoorOpen(){
		if (this.doorOpened==false)
		this.doorOpened = true;
		else
		this.doorOpened = false;	
	}
		
}
