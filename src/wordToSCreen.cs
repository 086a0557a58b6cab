/*
 * Each frame projects target's world position into screen pixels through the camera on this
 * object.
 */
using UnityEngine;

[System.Serializable]
public class wordToSCreen : MonoBehaviour {
	
	public Transform target;
	
	public virtual void  Update (){
		
		//world to Screen
		Vector3 wordToScreen = transform.camera.WorldToScreenPoint(target.position);
	}
	
	public  virtual void  Main (){
	}
}
