/*
 * Hurts the player every 0.5 s while they are inside the trigger and moving.
 */
using UnityEngine;

[System.Serializable]
public class barbwire : MonoBehaviour
{
	public Collider playerCollider;
	
	public int damage = 2;
	public int minDamage = 1;
	public int maxDamage = 3;
	public Vector3 previousPosition;
	public float playerSpeed;
	
	void Start ()
	{
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag("Player")){
			playerCollider = other;
			InvokeRepeating("fcSendDamage", 0.1f, 0.5f);
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.CompareTag("Player")){
			CancelInvoke("fcSendDamage");
			playerCollider = null;
		}
	}

	void Update()
	{


	}
	
	void fcSendDamage(){
		// Random.Range with ints excludes the maximum, so the defaults give 1 or 2. Damage applies
		// only at speeds above about 0.32.
		damage = Random.Range(minDamage, maxDamage);
		if (playerCollider.rigidbody.velocity.sqrMagnitude > 0.1f)
			StartCoroutine(playerDamageRecevier.pdr.ApplyDamage(damage));
	}

	void Main(){}
}
