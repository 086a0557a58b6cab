/*
 * The stopper of a welding bottle: a hit knocks it loose, launches the bottle and records the
 * breakage per save point under string ids set through fcSetID1 and fcSetID2.
 */
using UnityEngine;

[System.Serializable]
public class weldingBottleStopper : MonoBehaviour
{
	public GameObject bottle;
	public int deystoyed;
	public string id;
	public string id2;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void ApplyDamage(float damage)
	{
		// Only damage below 16 breaks it, and deystoyed makes that happen once; the bottle must
		// already have a Rigidbody for the mass change.
		if (!(damage >= 16))
		{
			if (this.deystoyed == 0)
			{
				this.deystoyed = 1;
				this.bottle.transform.root.BroadcastMessage("forceDestroy", SendMessageOptions.DontRequireReceiver);
				// The stopper is moved under the root and given its own Rigidbody so it falls free
				// of the bottle.
				this.gameObject.transform.parent = this.transform.root;
				this.gameObject.AddComponent(typeof(Rigidbody));
				this.bottle.gameObject.rigidbody.mass = 20;
				this.bottle.gameObject.AddComponent(typeof(ConstantForce));
				this.bottle.transform.BroadcastMessage("fcSetForceMove");
			}
		}
	}
	
	public virtual void fcSaveGame(int point)
	{
		PlayerPrefs.SetInt(Application.loadedLevelName + point + this.id + this.id2 + "destroied", this.deystoyed);
	}
	
	public virtual void fcLoadGame(int point)
	{
		this.deystoyed = PlayerPrefs.GetInt(Application.loadedLevelName + point + this.id + this.id2 + "destroied", 0);
		if (this.deystoyed == 1)
		{
			// A stopper recorded as broken at that save point is removed outright.
			Destroy(this.gameObject);
		}
	}
	
	public virtual void fcSetID1(float _id)
	{
		this.id = _id.ToString();
	}
	
	public virtual void fcSetID2(float _id)
	{
		this.id2 = _id.ToString();
	}
	
	public virtual void Main()
	{
	}
}
