/*
 * Defines an empty Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine;

[System.Serializable]
public class AIPoint : MonoBehaviour
{
	public virtual void Start ()
	{
	
	}

	public virtual void Update ()
	{
	
	}
}
