/*
 * Runs a mine that explodes when something enters its trigger after a two-second arming delay, or
 * when ApplyDamage reaches it. explosion deals distance-scaled damage and pushes rigidbodies
 * within explosionRadius, spawns the effect and sound, then hides the mine through disableObject.
 * The picked flag marks the mine spent and, with the transform, is saved and restored under keys
 * built from the spawn position.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class mineObject : MonoBehaviour
{
	public float explosionRadius = 10f;
	public float explosionPower = 1000f;
	public float explosionDamage = 100f;
	public float explosionTimeout = 2f;
	public AudioClip explosionSound;
	public GameObject explosionPrefab;
	public AudioClip[] impactSounds;
	public GameObject @object;
	public string id;
	public string id2;
	public int picked;
	public bool started;

	public virtual void  Awake()
	{
		id = transform.position.x.ToString();
		id2 = transform.position.z.ToString();
	}

	public virtual IEnumerator  Start()
	{
		// wait
		yield return new WaitForSeconds(2);
		// Until this is set OnTriggerEnter ignores contacts, so overlaps in the first two seconds
		// do not fire the mine.
		started = true;
	}

	public virtual void  explosion()
	{
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
		foreach (Collider hit in colliders)
		{
			Vector3 closestPoint = hit.ClosestPointOnBounds(explosionPos);
			float distance = Vector3.Distance(closestPoint, explosionPos);
			
			// Damage falls off linearly from the nearest point of each collider's bounds: with
			// radius 10 and damage 100, a point 4 away gets (1 - 0.4) * 100 = 60, and 10 or more
			// away gets 0.
			float hitPoints = 1 - Mathf.Clamp01((distance / explosionRadius));
			hitPoints *= explosionDamage;
			
			// Other mines in range receive ApplyDamage here and, if unspent, explode inside this
			// loop before it continues.
			hit.SendMessageUpwards("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
		}
		colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
		
		foreach (Collider hit in colliders)
		{
			// Force scales by tag: with power 1000, ragdolls get 3000, the player about 333 and
			// other rigidbodies 6000.
			if ((hit.rigidbody) && (hit.collider.CompareTag("Ragdoll")))
				hit.rigidbody.AddExplosionForce(explosionPower * 3, explosionPos, explosionRadius, 0.0f);
			else if ((hit.rigidbody) && (hit.collider.CompareTag("Player")))
				hit.rigidbody.AddExplosionForce(explosionPower / 3, explosionPos, explosionRadius, 0.0f);
			else if (hit.rigidbody)
				hit.rigidbody.AddExplosionForce(explosionPower * 6, explosionPos, explosionRadius, 0.0f);
		}
		
		if (explosionPrefab != null)
		{
			var explosion = (GameObject) Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		}
		
		if (explosionSound != null)
		{
			var explodeAudioSrc = sceneControll.PlayClipAt(explosionSound, transform.position);
			explodeAudioSrc.minDistance = 10.0f;
		}
		
		// destroy
		picked = 1;
		// picked = 1 makes a later save record the mine as spent. The GameObject is only hidden,
		// here and on a load.
		disableObject();
	}

	public virtual void  OnCollisionEnter(Collision collision)
	{
		// Only the first clip is used, played at every contact point at half volume.
		if (impactSounds.Length > 0 && impactSounds[0] != null)
		{
			foreach (var contact in collision.contacts)
			{
				var impactAudioSrc = sceneControll.PlayClipAt(impactSounds[0], contact.point);
				impactAudioSrc.volume = 0.5f;
			}
		}
	}

	public virtual void  OnTriggerEnter(Collider other)
	{
		if (started)
		{
			// Spent first, as ApplyDamage does, so the blast reaching the mine itself does not set it off again.
			picked = 1;
			explosion();
		}
	}

	public virtual void  ApplyDamage(float damage)
	{
		if (picked == 0)
		{
			picked = 1;
			explosion();
		}
	}

	public virtual void  disableObject()
	{
		// Tells this object and its children to run forceDestroy if they have it; having no
		// receiver is not an error.
		transform.BroadcastMessage("forceDestroy", SendMessageOptions.DontRequireReceiver);
		((BoxCollider) gameObject.GetComponent(typeof(BoxCollider))).enabled = false;
		Destroy(rigidbody);
		@object.renderer.enabled = false;
		((BoxCollider) @object.GetComponent(typeof(BoxCollider))).enabled = false;
	}

	public virtual void  fcSaveGame(int point)
	{
		PlayerPrefsX.SetVector3(Application.loadedLevelName + point + id + id2 + "position", transform.position);
		PlayerPrefsX.SetQuaternion(Application.loadedLevelName + point + id + id2 + "rotation", transform.rotation);
		PlayerPrefs.SetInt(Application.loadedLevelName + point + id + id2 + "picked", picked);
	}

	public virtual void  fcLoadGame(int point)
	{
		transform.position = PlayerPrefsX.GetVector3(Application.loadedLevelName + point + id + id2 + "position", transform.position);
		transform.rotation = PlayerPrefsX.GetQuaternion(Application.loadedLevelName + point + id + id2 + "rotation", transform.rotation);
		picked = PlayerPrefs.GetInt(Application.loadedLevelName + point + id + id2 + "picked", 0);
		if (picked == 1)
		{ 
			// Hidden as when spent, not destroyed, so each later save still writes it as spent.
			disableObject();
		}
	}
}
