/*
 * Freezes a ragdoll and later removes it. Start launches a coroutine that, after 4.5 seconds,
 * makes every Rigidbody under rootGameOBject kinematic and stops its collisions. Start also
 * schedules fcDestroyObject every 6 seconds from 10 seconds on. The root is destroyed at the first
 * check where this renderer is off camera and dontDestroy is false.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ragdollDestroy : MonoBehaviour
{
	public bool visibleByCamera = true;
	public GameObject rootGameOBject;
	public Rigidbody[] rigidBodies;
	public bool dontDestroy;
	
	// Use this for initialization
	public virtual void Start(){
		StartCoroutine_Auto(this.disableRagdollEffect());
		InvokeRepeating("fcDestroyObject", 10, 6); // zapne sa pri uplynuti 10 sekund, ma cyklus na 6 sekund 
	}
	
	// Update is called once per frame
	public virtual void Update(){
	}
	
	public virtual void OnBecameVisible(){
		this.visibleByCamera = true;
	}
	
	public virtual void OnBecameInvisible(){
		this.visibleByCamera = false;
	}
	
	public virtual void fcDestroyObject(){
		if(this.visibleByCamera == false && this.dontDestroy == false)
		{
			Destroy(this.rootGameOBject);
		}			
	}
	
	public virtual IEnumerator disableRagdollEffect(){
		// Bodies are gathered before the wait, so any added to the hierarchy during those 4.5
		// seconds are not frozen.
		this.rigidBodies = rootGameOBject.gameObject.GetComponentsInChildren<Rigidbody>();
		
		yield return new WaitForSeconds(4.5f);
		
		for (int i = 0; i < this.rigidBodies.Length; i++)
		{
			this.rigidBodies[i].isKinematic = true;
			this.rigidBodies[i].detectCollisions = false;
		}
	}
	
	public virtual void fcRagdollSetTexture(Texture _texture){
		this.renderer.material.mainTexture = _texture;	
	}
}
