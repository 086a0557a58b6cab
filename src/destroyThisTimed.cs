/*
 * Destroys its own game object destroyTime seconds after Start.
 */
using UnityEngine;
 
[System.Serializable]
public class destroyThisTimed  : MonoBehaviour {	
	public float destroyTime = 5;
	public void Start () {
		Destroy (gameObject, destroyTime);
	}
	public void Update () {
	
	}
}
