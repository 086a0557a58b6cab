/*
 * An edit-mode component whose Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class setIDXPos : MonoBehaviour {
		public virtual void Start (){
	}
		public virtual void Update (){}
		
}
