/*
 * Start, Update and Main hold no code, so this component does nothing.
 */
using UnityEngine;

[System.Serializable]
public class explosionBarrelState : MonoBehaviour
{

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void Main(){}
}
