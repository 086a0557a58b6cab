/*
 * Each frame touchControll.firing is 1, spawns a projectile here and launches it at 30 units per
 * second along local negative z.
 */
using UnityEngine;

[System.Serializable]
public class weapon1 : MonoBehaviour
{
	public Rigidbody projectile;
	public Rigidbody clone;
	
	public virtual void Update ()
	{
		if(touchControll.firing == 1)
		{
			clone = (Rigidbody)Instantiate(projectile, transform.position, transform.rotation);
			clone.velocity = transform.TransformDirection(-Vector3.forward * 30);
		}		
	}
}
