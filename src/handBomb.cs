/*
 * Places a bomb on the surface the main camera looks at, within range, using
 * weaponManager.wm.bombLeft as the stock. Enabling plays the draw animation, blocks firing for 0.8
 * s and broadcasts this object to the root hierarchy as assingSceneControll. Fire paces placements
 * by fireRate. FireOneShot raycasts, plays the place animation, spawns the bomb at the hit point
 * and registers it with bombDynamicContent.bdc. It then parents the bomb, spends one and either
 * redraws or switches weapon.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class handBomb : MonoBehaviour   
{    
        public GameObject projectile;
        public float initialSpeed  =  20 ; // Initial acceleration rate "add force" for shoot;
        public float fireRate  =  1.5f ;
	
        // Private vars
        private float nextFireTime = 0.0f;   
        private int m_LastFrameShot = -1;
        
        // Controll and visual part;
        public int controllType = 0;
        public AudioClip fireSound;
        public GUIText ammoInfo;
        public bool firing;
        public Animator animator;
        public bool draw = false;
        public LayerMask mask = -1;
        public RaycastHit hit;         
        /// <summary>
        /// Bombs can only be placed on colliders within 2.5 units of the camera.
        /// </summary>
        public float range = 2.5f;
        public SkinnedMeshRenderer bombObjectInHand;

        // Draw weapon;
        public void OnEnable () {
        
            controllType = sceneControll.platformType;   
        	if(hudWeaponsNumbers.hwn != null)
        	{
            hudWeaponsNumbers.hwn.numbersToGUIHUD2(-1);
            hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.bombLeft);
        	}
            
            animator = gameObject.GetComponent<Animator>() as Animator;
            animator.SetBool("Draw", true);
            bombObjectInHand.enabled = false;
            StartCoroutine(showMesh());
            transform.root.BroadcastMessage ("assingSceneControll",gameObject);
            StartCoroutine(endDraw());
        }
        
        // After wait finished disable animation;
        public IEnumerator endDraw() {
            draw = true;
            yield return new WaitForSeconds(0.3f);
            animator.SetBool("Draw", false);
            yield return new WaitForSeconds(0.5f);
            draw = false;
        }
        
         public IEnumerator showMesh() {
            yield return new WaitForSeconds(0.2f);
            bombObjectInHand.enabled = true; 
        }
       
        // Update is called once per frame
        public void Update () {
        if(controllType == 1) {
        if(touchControll.firing == 1 && draw == false) Fire ();
          else firing = false;
        }
        
        if(controllType == 0) {
        if(Input.GetButtonDown ("Fire1") && draw == false) Fire ();
          else firing = false;
        }
        }
        
        // Fire function;
       public void Fire () {
          
       if(weaponManager.wm.bombLeft == 0 || weaponManager.wm.bombLeft < 0) {
          firing = false;
       }
        else {
          // After an idle gap the schedule restarts one frame back so the first press places at
          // once; with fireRate 1.5, a held touch then places at most one bomb every 1.5 s.
          if (Time.time - fireRate > nextFireTime) nextFireTime = Time.time - Time.deltaTime;
          
          while(nextFireTime < Time.time ) {
          StartCoroutine(FireOneShot());
          firing = true;
          nextFireTime += fireRate;
		 }	  
        }
       }
       
         // Fire one shot and spawn projectile;
       public IEnumerator FireOneShot() {   
        // Check if finded any collider;    
        Vector3 direction = Camera.main.transform.TransformDirection( Vector3.forward );
       // A miss does nothing at all: no animation, no bomb spent and no redraw.
       if( Physics.Raycast( Camera.main.transform.position,direction, out hit, range, mask.value ) ) {
        // Set animation to true
         animator.SetBool("Fire", true);
         // The hand mesh hides just before the bomb appears, 1 s after the press in total.
         yield return new WaitForSeconds(0.95f);
         bombObjectInHand.enabled = false;
         yield return new WaitForSeconds(0.05f);
        if (hit.collider) {
         GameObject clone  = (GameObject)Instantiate(projectile, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
         // Each placed bomb takes the slot at bombObjectsIndex, and the index then moves on to the
         // next slot.
         bombDynamicContent.bdc.bombObjects[bombDynamicContent.bdc.bombObjectsIndex] = clone;
         bombDynamicContent.bdc.bombObjectsIndex++;
         clone.SendMessage("fcBombOn");
         bombDynamicContent.bdc.createdBomb(clone.transform.position, clone.transform.rotation);
         
         // A bomb on a rigidbody is parented to it so it follows the body, and bombDynamicContent
         // is told the parent; otherwise it is parented to this weapon's root and recorded as
         // unparented.
         if(hit.rigidbody) {
         clone.transform.parent = hit.transform; // Bomb parent;
         bombDynamicContent.bdc.fcParentedBomb(1);
         bombDynamicContent.bdc.fcParentGamerObject(hit.transform);
         }
          else
           {
            bombDynamicContent.bdc.fcParentedBomb(0);
            bombDynamicContent.bdc.fcParentGamerObject(null);
            clone.transform.parent = transform.root;
           }
         
         if(fireSound != null) {
            AudioSource audioSourceImpact = sceneControll.PlayClipAt(fireSound, transform.position);
         }
         weaponManager.wm.bombLeft--;
         hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.bombLeft);
        }
         animator.SetBool("Fire", false);
         // With bombs left, the draw sequence replays and the hand mesh returns 0.2 s later; at
         // zero the weapon manager moves to another weapon instead.
         if(weaponManager.wm.bombLeft == 0) weaponManager.wm.hideAndSelectNext();
        if(weaponManager.wm.bombLeft != 0)
         {    
         animator.SetBool("Draw", true);
         StartCoroutine(endDraw());
         yield return new WaitForSeconds(0.2f);
         bombObjectInHand.enabled = true; 
		 }
        }
       }
}
