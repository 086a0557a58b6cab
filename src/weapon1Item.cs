/*
 * Keeps a weaponIndexInInventory value; trigger entrants are tested for the Player tag, and
 * nothing is done on a match.
 */
using UnityEngine;

[System.Serializable]
public class weapon1Item : MonoBehaviour
{
	public int weaponIndexInInventory;
	
	public virtual void Start ()
	{
	
	}

	public virtual void Update ()
	{
	
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		// Are You the Player
		if (other.CompareTag ("Player")) 
		{
			
		}
	
	}
}
