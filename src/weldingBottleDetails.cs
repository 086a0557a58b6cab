/*
 * At Awake, reads this object's x and z positions and broadcasts them through fcSetID1 and
 * fcSetID2 to components on it and its children.
 */
using UnityEngine;

[System.Serializable]
public class weldingBottleDetails : MonoBehaviour
{
	public float id;
	public float id2;
	
	public virtual void Awake()
	{
		this.id = this.transform.position.x;
		this.id2 = this.transform.position.z;
		this.transform.BroadcastMessage("fcSetID1", this.id);
		this.transform.BroadcastMessage("fcSetID2", this.id2);
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
