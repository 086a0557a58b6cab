/*
 * Turns the barrel into a one-shot explosive. The first ApplyDamage call sets destroyed to 1 and
 * runs explosion, which damages and pushes nearby colliders, spawns an effect and a sound, and
 * then hides the barrel through damageHideObject. The id and id2 strings, taken from the x and z
 * position, form part of the key under which fcSaveGame and fcLoadGame store the destroyed flag.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionBarrel : MonoBehaviour
{
	public float explosionRadius = 5.0f;
	public float explosionPower = 800.0f;
	public float explosionDamage = 100.0f;
	public float explosionTimeout=2.0f;
	public AudioClip explosionSound;
	public GameObject explosionPrefab;
	public int destroyed=0;
	public GameObject toDestroy;
	
	public string id;
	public string id2;
	
	public void Awake (){
		// The scene position fixes the key parts, so two barrels with equal x and z share one save
		// key.
		id=transform.position.x.ToString();
		id2=transform.position.z.ToString();
	}
	
	public void Start (){
	
	}
	
	public void explosion (){
		// Applying damage to all enemies
		Collider[] enemies = Physics.OverlapSphere (transform.position, explosionRadius);
		foreach (Collider en in enemies) {
			Vector3 pt = en.ClosestPointOnBounds(transform.position);
			float dist = Vector3.Distance(pt, transform.position);
			
			// Damage falls off linearly from full at the centre to zero at the radius. With radius
			// 5 and damage 100, a collider whose nearest bounds point is 2 units away gets (1 -
			// 0.4) * 100 = 60, and anything at 5 or beyond clamps to 0.
			float damagepc = 1 - Mathf.Clamp01(dist / explosionRadius);
			float realdmg = damagepc * explosionDamage;
			
			// Other barrels in range explode in turn. This barrel's own collider also receives the
			// message, but destroyed is already 1, so the blast does not repeat.
			en.SendMessageUpwards("ApplyDamage", realdmg, SendMessageOptions.DontRequireReceiver);
		}
		
		// Applying explosion force to all rigidbodies within the radius of the explosion.
		enemies = Physics.OverlapSphere (transform.position, explosionRadius);
	    for (int i = 0; i < enemies.Length; i++) {
	            // Colliders without a rigidbody are skipped.
	            if (enemies[i].rigidbody)
	            if (enemies[i].collider.CompareTag("Ragdoll") || enemies[i].collider.CompareTag("Player")){
	            	enemies[i].rigidbody.AddExplosionForce(explosionPower, transform.position, explosionRadius, 0.0f);
	            }else{
	    	        // Colliders tagged Ragdoll or Player get the base power, and every other
	    	        // rigidbody gets seven times it: 5600 with the default 800.
	    	        enemies[i].rigidbody.AddExplosionForce(explosionPower*7, transform.position, explosionRadius, 0.0f);
	            }
	    }
		
		
		// Creating explosion object and play an explosion sound.
		Vector3 tempVector=new Vector3();
				tempVector.x=transform.position.x;
				// The effect spawns one unit above the barrel's pivot.
				tempVector.y=transform.position.y+1;
				tempVector.z=transform.position.z;
		if (explosionPrefab!=null){
			Instantiate(explosionPrefab, tempVector, Quaternion.Euler(0, 0, 0));
		}
		AudioSource barrelsplode = sceneControll.PlayClipAt(explosionSound, transform.position);
		// Volume stays at full within 10 units of the blast.
		barrelsplode.minDistance=10;
	

	
		
		damageHideObject();

	}
	
	/// <summary>
	/// Hides the barrel instead of destroying it. The renderer goes off and the rigidbody and
	/// colliders are removed, so it can no longer be hit or pushed, but the component stays to
	/// answer save and load calls. Children get disableBombObject first and forceDestroy last.
	/// </summary>
	public void damageHideObject (){
	//object hide
		transform.BroadcastMessage("disableBombObject",SendMessageOptions.DontRequireReceiver);
		gameObject.renderer.enabled=false;
		Destroy((gameObject.GetComponent(typeof(Rigidbody)) as Rigidbody));
		Destroy((gameObject.GetComponent(typeof(MeshCollider)) as MeshCollider));
		Destroy((gameObject.GetComponent(typeof(CapsuleCollider)) as CapsuleCollider));
		transform.BroadcastMessage("forceDestroy",SendMessageOptions.DontRequireReceiver);
		
		
	}
	
	public void OnCollisionEnter  (Collision collision) {
	}
	
	public void ApplyDamage (float damage){ 
		// The flag is set before exploding, so damage that arrives during the blast is ignored.
		if (destroyed==0){
			destroyed=1;
	    	explosion();
    	}
    }
    
    public void fcSaveGame (int _point){
    	PlayerPrefs.SetInt(Application.loadedLevelName+_point+id+id2+"destroyed",destroyed);
    }

    public void fcLoadGame (int _point){
    	destroyed=PlayerPrefs.GetInt(Application.loadedLevelName+_point+id+id2+"destroyed",0);
    	// A barrel already exploded in the saved game is hidden on load as its blast leaves it, not
    	// destroyed, so each later save still writes it as exploded.
    	if (destroyed==1){
    		damageHideObject();
    	}
    }
    
}
