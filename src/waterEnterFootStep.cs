/*
 * Calls FPSWalkerTouch.fw.fcPlayerStepWater when a Player-tagged collider enters this trigger, and
 * fcPlayerStepConcrete when it leaves.
 */
using UnityEngine;

public class waterEnterFootStep : MonoBehaviour 
{
	void Start () {}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player")) {FPSWalkerTouch.fw.fcPlayerStepWater();}
	}
	
	void OnTriggerExit(Collider other)
 	{
		if(other.CompareTag("Player")) {FPSWalkerTouch.fw.fcPlayerStepConcrete();}
 	}
}
