/*
 * A gas bottle that explodes when damaged unless it has already blown up or vented empty. On
 * explosion, every collider in range takes damage that falls off with distance and gets a push, an
 * effect and a sound play, and the bottle hides itself before its root is told to forceDestroy.
 * fcSetForceMove sets the bottle venting: FixedUpdate drives it with a constant force on an ice
 * material for 21 seconds, after which it is marked empty and spent. destroy and empty persist in
 * PlayerPrefs under keys built from the level name, save point, id and id2.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExplosionWeldBottle : MonoBehaviour
{
	public Vector3 direction;
	public float explosionRadius = 5.0f;
	public float explosionPower = 800.0f;
	public float explosionDamage = 100.0f;
	public float explosionTimeout = 2.0f;
	public AudioClip explosionSound;
	public GameObject explosionPrefab;
	public bool destroyed = false;
	public GameObject toDestroy;
	public bool crazyBottle = false;
	public PhysicMaterial iceMaterial;
	public PhysicMaterial oldPhyMaterial;
	public GameObject gasOut;

	public int empty = 0;
	public GameObject noz;

	public string id;
	public string id2;
	public int destroy = 0;
	
	void Start()
	{
		oldPhyMaterial = collider.sharedMaterial;
		gasOut.active = false;
	}
	
	void explosion()
	{
		Destroy(noz);
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
		foreach (Collider hit in colliders) {
			Vector3 closestPoint = hit.ClosestPointOnBounds(explosionPos);
			float distance = Vector3.Distance(closestPoint, explosionPos);
			
			// Damage is linear in the distance from the nearest bounds point: with radius 5 and
			// damage 100, a hit 2 units away takes (1 - 0.4) * 100 = 60, and Clamp01 keeps it from
			// going negative.
			float hitPoints = 1.0f - Mathf.Clamp01(distance / explosionRadius);
			hitPoints *= explosionDamage;
			
			hit.SendMessageUpwards("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
		}
		
		colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
		
		foreach (Collider hit2 in colliders) {
			// Ragdolls and the player get the base power, while other bodies get six times it
			// (4800 with the default 800).
			if (hit2.rigidbody)
				if(hit2.collider.CompareTag("Ragdoll") || hit2.collider.CompareTag("Player"))
					hit2.rigidbody.AddExplosionForce(explosionPower, explosionPos, explosionRadius, 0.0f);
				else
					hit2.rigidbody.AddExplosionForce(explosionPower * 6, explosionPos, explosionRadius, 0.0f);
		}
		// The effect spawns 4 units above the bottle, unrotated.
		Vector3 explosionPos2 = new Vector3(transform.position.x, transform.position.y+4, transform.position.z);
		if (explosionPrefab != null)
			Instantiate(explosionPrefab, explosionPos2, Quaternion.Euler(0,0,0));
		
		// The returned source has its minDistance raised to 10 so the blast stays loud farther
		// away.
		AudioSource expAudio = sceneControll.PlayClipAt(explosionSound, transform.position);
		expAudio.minDistance = 10.0f;
		// Marks the bottle as gone so fcSaveGame stores it and a later load hides it again.
		destroy = 1;
		Destroy(gasOut);
		transform.BroadcastMessage("disableBombObject", SendMessageOptions.DontRequireReceiver);


		StartCoroutine(fcHideObject());
	}

	/// <summary>
	/// Silences and hides the bottle, freezes the body it drives, and removes its MeshCollider at
	/// once. forceDestroy goes to the root of toDestroy 0.15 s later.
	/// </summary>
	IEnumerator fcHideObject()
	{
		((AudioSource)transform.GetComponent(typeof(AudioSource))).enabled = false;
		gameObject.renderer.enabled = false;
		if (toDestroy.constantForce != null) toDestroy.constantForce.enabled = false;
		if (toDestroy.rigidbody != null) toDestroy.rigidbody.isKinematic = true;
	Destroy(gameObject.GetComponent<MeshCollider>());
		yield return new WaitForSeconds(0.15f);
		toDestroy.transform.root.BroadcastMessage("forceDestroy", SendMessageOptions.DontRequireReceiver);

	}


	
	void OnCollisionEnter (Collision collision)
	{
	}

	void ApplyDamage(float damage)
	{
		if (!destroyed && empty == 0) {
			// destroyed is set before explosion() because the blast's own OverlapSphere finds this
			// bottle and sends ApplyDamage back to it, and this guard stops that from recursing.
			destroyed = true;
			explosion();
		}
	}

	void FixedUpdate ()
	{
		// The constant force is refreshed every physics step from direction, so changes to
		// direction take effect while the bottle vents.
		if (crazyBottle && toDestroy.constantForce != null) toDestroy.constantForce.relativeForce = direction;						
	}

	/// <summary>
	/// Audio only starts if the object is active. direction.y becomes -45, while x and z keep their
	/// current values.
	/// </summary>
	void fcSetForceMove()
	{
		gasOut.active = true;
		if (gameObject.active) {
			audio.Play();
			audio.loop = true;
		}
		ApplyForce();
		if (collider != null) collider.sharedMaterial = iceMaterial;
		crazyBottle = true;
		direction.y = -45;
		StartCoroutine(fcStopBootle());
	}

	/// <summary>
	/// After 21 s, empty and destroyed are both set, so later damage never explodes it. Only y and
	/// z of direction are zeroed, and x keeps its value.
	/// </summary>
	IEnumerator fcStopBootle()
	{
		yield return new WaitForSeconds(21);
		empty = 1;
		audio.Stop();
		if (collider != null) collider.sharedMaterial = oldPhyMaterial;
		direction.z = 0;
		direction.y = 0;
		toDestroy.constantForce.relativeForce = direction;
		crazyBottle = false;
		destroyed = true;
		if (gasOut != null) gasOut.active = false;
	}

	void ApplyForce()
	{
		// eulerAngles.x runs from 0 to 360, so a tilt either way past 10 degrees passes. Each axis
		// picks -1, 0 or 1; (1,0,-1) gives about (707,0,-707), and (0,0,0) gives no push.
		if (transform.eulerAngles.x > 10) {
			var randDir = new Vector3(Random.Range(-1, 2), 0, Random.Range(-1, 2));
			toDestroy.rigidbody.AddForceAtPosition(randDir.normalized * 1000, transform.position);
		}
	}

	void fcSaveGame (int point)
	{
		
		// With level "L1", point 2, id "3" and id2 "4", the key is "L1234destroy".
		PlayerPrefs.SetInt(Application.loadedLevelName + point + id +  id2 + "destroy", destroy);
		PlayerPrefs.SetInt(Application.loadedLevelName + point + id + id2  + "empty", empty);
	}
	
	void fcLoadGame (int point)
	{
		destroy = PlayerPrefs.GetInt(Application.loadedLevelName + point + id + id2  + "destroy", 0);
		// A spent bottle is hidden as its blast leaves it, not destroyed, so each later save still
		// writes it as spent.
		if (destroy == 1) {
			destroyed = true;
			Destroy(noz);
			StartCoroutine(fcHideObject());
		}
		// empty is read after the hide step, so a bottle saved as spent before it exploded stays
		// unexplodable.
		empty = PlayerPrefs.GetInt(Application.loadedLevelName + point + id + id2  + "empty", 0);
		
		
	}

	void fcSetID1 (float _id)
	{
		id = _id.ToString();
	}

	void fcSetID2 (float _id)
	{
		id2 = _id.ToString();
	}

	void Main(){}
}
