/*
 * Creeps the object slowly along its local x and z, snapping each world coordinate back to its
 * Start value once it exceeds it by 0.01 (x) or 0.007 (z).
 */
using UnityEngine;

[System.Serializable]
public class KicsitMozgatoBasz : MonoBehaviour
{
	public float curX;
	public float curZ;
	
	public virtual void Start ()
	{
		curX = transform.position.x;
		curZ = transform.position.z;
	}
	
	public virtual void Update ()
	{
		transform.Translate(0.01F*Time.deltaTime, 0, 0.01F*Time.deltaTime);
		
		
		if( !(transform.position.x <= curX + 0.01F))
		{
			Vector3 resetX = transform.position;
			resetX.x = curX;
			transform.position = resetX;
		}
		
		if( !(transform.position.z <= curZ + 0.007F))	
		{
			Vector3 resetZ = transform.position;
			resetZ.z = curZ;
			transform.position = resetZ;
		}
		
	}
}
