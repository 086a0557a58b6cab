/*
 * Turns this object every frame so its forward axis points at lookatTarget.
 */
using UnityEngine;

[System.Serializable]
public class LookatTarget : MonoBehaviour {

	public GameObject lookatTarget;
	
	public virtual void Update ()
	{
	
		transform.LookAt(lookatTarget.transform);
	}
}
