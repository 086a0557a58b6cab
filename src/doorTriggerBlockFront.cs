/*
 * While the door is closed, an enemy entering is sent outSideAIArea as its next points and told to
 * stop at the door. This only happens when that area is assigned. An open door lets enemies
 * through. fcDoorOpen toggles the flag on each broadcast.
 */
using UnityEngine;

[System.Serializable]
public class doorTriggerBlockFront : MonoBehaviour {

		public bool doorOpened;
		public Transform outSideAIArea;
	
		public virtual void Start (){
	}
	
		public virtual void Update (){}
		
		public virtual void OnTriggerEnter (Collider other){
		if (other.CompareTag ("Player")){} if (other.CompareTag ("Enemy")){
		if (doorOpened){
		return;
		}else{
		if (this.outSideAIArea!=null){
		other.SendMessageUpwards("fcSetnextAIPoints", outSideAIArea);
		other.SendMessageUpwards("fcStopAIDoor");
		}
		}
		}
	}
	
		public virtual void fcDoorOpen(){
		if (this.doorOpened==false)
		this.doorOpened = true;
		else
		this.doorOpened = false;	
	}
}
