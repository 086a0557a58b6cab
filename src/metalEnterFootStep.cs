/*
 * Calls FPSWalkerTouch.fw.fcPlayerStepMetal when a Player-tagged collider enters this trigger, and
 * fcPlayerStepConcrete when it leaves.
 */
using UnityEngine;

[System.Serializable]
public class metalEnterFootStep : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start(){
	}
	
	public virtual void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")){
			FPSWalkerTouch.fw.fcPlayerStepMetal();
		}
	}
	
	public virtual void OnTriggerExit(Collider other){
		if(other.CompareTag("Player")){
			FPSWalkerTouch.fw.fcPlayerStepConcrete();
		}
	}
}
