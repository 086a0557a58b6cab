/*
 * Gives a GameObject Start, Update and OnEnable hooks whose bodies hold no statements.
 */
using UnityEngine;

[System.Serializable]
public class weaponInfo : MonoBehaviour
{

	public virtual void Start ()
	{
	
	}

	public virtual void Update ()
	{
	
	}
	
	public virtual void OnEnable ()
	{
			
	}
}
