/*
 * Grenade weapon that throws a physics projectile one second after the fire input, taking its
 * count from weaponManager.wm. Enabling runs a 1 s draw that blocks firing, and Fire paces throws
 * by fireRate. Each FireOneShot coroutine spawns the projectile, spends a grenade, updates the HUD
 * and switches weapon when none remain.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class granadeHand : MonoBehaviour  {    
        public GameObject projectile;
        public float initialSpeed  =  20 ; // Initial acceleration rate "add force" for shoot;
        public float fireRate  =  2.0f ;
 
        // Private vars
        private float nextFireTime = 0.0f;   
        private int m_LastFrameShot = -1;
        
        // Controll and visual part;
        public int controllType = 0;
        public AudioClip fireSound;
        public bool firing;
        public Animator animator;
        public bool draw = false;
        public Transform fireStartPoint;
        public SkinnedMeshRenderer objectInHand;
        
     // Draw weapon;
    public void OnEnable () {
         if(hudWeaponsNumbers.hwn != null)
         {
            // -1 is passed as the second HUD number because grenades have no clip count.
            hudWeaponsNumbers.hwn.numbersToGUIHUD2(-1);
            hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.grenadeLeft);
        }
            
            controllType = sceneControll.platformType;   
        
            animator = gameObject.GetComponent<Animator>() as Animator;
            StartCoroutine(showMesh());
            objectInHand.enabled = false;
            StartCoroutine(endDraw());
        }
        
        // After wait finished disable animation;
        public IEnumerator endDraw() {
            draw = true;
            animator.SetBool("Draw", true);
            yield return new WaitForSeconds(0.2f);
            animator.SetBool("Draw", false);
            yield return new WaitForSeconds(0.8f);
            draw = false;

        }
        
        // Shows object;
        public IEnumerator showMesh() {
            yield return new WaitForSeconds(0.1f);
            objectInHand.enabled = true; 
        }
       
        // Update is called once per frame
        public void Update () {
        // Touch fires on every frame the flag is set, while the button path reacts only on the
        // press frame; pacing in Fire limits both.
        if(controllType == 1) if(touchControll.firing == 1 && draw == false) Fire (true);
        if(controllType == 0) if(Input.GetButtonDown ("Fire1") && draw == false) Fire (true);
            
        }   
        
       public void Fire (bool _fire) {
       if(weaponManager.wm.grenadeLeft == 0 || weaponManager.wm.grenadeLeft < 0) {
          firing = false;
       } else
       if(_fire) {
          // After an idle gap the schedule restarts one frame back so the first throw starts at
          // once; with fireRate 2, later throws come at most every 2 s.
          if (Time.time - fireRate > nextFireTime) nextFireTime = Time.time - Time.deltaTime;
          
          while(nextFireTime < Time.time) {
          animator.SetBool("Fire", true);
          StartCoroutine(FireOneShot());
          nextFireTime += fireRate;
		 }	  
        }
       }
       
        // Fire one shot and spawn projectile;
       public IEnumerator FireOneShot() {
       if(fireSound != null) {        
        audio.clip = fireSound;
        audio.Play();
          }
         yield return new WaitForSeconds(1);
         GameObject clone = (GameObject)Instantiate(projectile, fireStartPoint.transform.position, fireStartPoint.transform.rotation);
         // Velocity is set directly, not added as force: initialSpeed 20 along fireStartPoint's
         // local Z gives a launch of 20 units per second in that point's forward direction.
         clone.rigidbody.velocity = fireStartPoint.transform.TransformDirection(new Vector3(0,0,initialSpeed)); 
         weaponManager.wm.grenadeLeft--;
         
         hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.grenadeLeft);
         animator.SetBool("Fire", false);
         if(weaponManager.wm.grenadeLeft == 0) weaponManager.wm.hideAndSelectNext();
       }
       
       //Set platfrom type
       public void setControll(int _controllType)
       {
       // OnEnable overwrites this with sceneControll.platformType, so a value set here lasts only
       // until the weapon is next enabled.
       controllType = _controllType;
       }
}
