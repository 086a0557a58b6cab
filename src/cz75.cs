/*
 * Hitscan handgun that fires along the camera's forward axis while the fire input is held. It
 * keeps its loaded and spare-clip counts on the shared weaponManager.wm and echoes them to the HUD
 * after each change. Enabling runs a draw sequence whose draw flag blocks firing. Update then
 * calls Fire, which paces shots by fireRate, starts Reload at zero loaded rounds and calls
 * FireOneShot for each shot. Reload sets inReload, which Update checks to hold fire until the clip
 * swap ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cz75 : MonoBehaviour  {
        /// <summary>
        /// -1 sets every bit, so the raycast tests all layers.
        /// </summary>
        public LayerMask mask = -1;
        public bool inReload;
        public float range = 100.0f;
        public float fireRate = 0.05f;
        public float force = 10.0f;
        public float damage = 5.0f;
        public int bulletsPerClip = 40;
        public float reloadTime = 0.5f;
        public RaycastHit hit;

        // Private vars
        private float nextFireTime = 0.0f;
        private int m_LastFrameShot = -1;

        // Controll and visual part;
        public int controllType = 0;
        public string textureName;
        public Texture textureHit;
        public Color hitColor;
        public AudioClip fireSound;
        public AudioClip reloadSound;
        public AudioClip outAmmo;
        public AudioClip drawSound;
        public GUIText ammoInfo;
        public bool firing;
        public Animator animator;
        public bool draw = false;
        public bool bloodHit;
        public GameObject muzzleFlash;
        public SkinnedMeshRenderer akObject;
        public SkinnedMeshRenderer akSObject;
        public AudioSource fireAudioSource;
        public Transform cam;

        // Separate audio source for shots;
        public void Awake () {
            // Shots use their own source so the default source can switch to reload, draw or empty
            // clips without cutting off fireSound.
            fireAudioSource = gameObject.AddComponent<AudioSource>();
            fireAudioSource.playOnAwake = false;
            fireAudioSource.clip = fireSound;
        }

        // Draw weapon;
        public void OnEnable () {
            controllType = sceneControll.platformType;
            animator = gameObject.GetComponent<Animator>() as Animator;
            if(hudWeaponsNumbers.hwn != null)
            {
            hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.cz75Bulletsleft);
            hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.cz75Clip);
            }
            akObject.enabled = false;
            StartCoroutine(showMesh());
            animator.SetBool("Draw", true);
            StartCoroutine(endDraw());
        }

        // Shows object;
        public IEnumerator showMesh() {
            yield return new WaitForSeconds(0.1f);
            akObject.enabled = true;
        }

        // After wait finished disable animation;
        public IEnumerator endDraw() {
            // draw stays true for the whole 1.6 s of this sequence, and Update will not fire until
            // it clears.
            draw = true;
            StartCoroutine(fcDrawSound());
            yield return new WaitForSeconds(0.8f);
            animator.SetBool("Draw", false);
            yield return new WaitForSeconds(0.8f);
            draw = false;
        }

        // Plays draw sound;
        public IEnumerator fcDrawSound() {
            yield return new WaitForSeconds(0.7f);
            audio.clip = drawSound;
            audio.Play();
        }

        // Update is called once per frame
        public void Update () {
        if(controllType == 1) {
        if(touchControll.firing == 1 && draw == false && inReload == false) Fire ();
          else firing = false;
        animator.SetBool("Fire", firing);
        weaponManager.wm.fcIsFiring(firing);
        }

        if(controllType == 0) {
        // A zero timeScale stops button firing while paused; the touch branch above has no such
        // check.
        if(Input.GetButton ("Fire1") && draw == false && Time.timeScale != 0 && inReload == false) Fire ();
          else firing = false;
        animator.SetBool("Fire", firing);
        }
        }

        // Fire function;
       public void Fire () {
       if(weaponManager.wm.cz75Bulletsleft == 0 && weaponManager.wm.cz75Clip > 0 && inReload == false) StartCoroutine(Reload());

       if(weaponManager.wm.cz75Bulletsleft == 0 && weaponManager.wm.cz75Clip == 0) {
          firing = false;
          audio.clip = outAmmo;
          if(!audio.isPlaying) audio.Play();
       }
        else {
          // After an idle gap longer than fireRate the schedule restarts one frame back, so a
          // fresh press fires at once without a backlog of missed shots.
          if (Time.time - fireRate > nextFireTime) nextFireTime = Time.time - Time.deltaTime;

          // A frame longer than fireRate fires several shots: with fireRate 0.05 and a 0.1 s
          // frame, shots go at Time.time - 0.1 and Time.time - 0.05, two in all, stopping early if
          // the clip empties.
          while(nextFireTime < Time.time && weaponManager.wm.cz75Bulletsleft != 0) {
          FireOneShot();
          firing = true;
          nextFireTime += fireRate;
         }
        }
       }

        // Fire one shot, apply damage and spawn hit effect;
       public void FireOneShot() {
        bloodHit = false;
        StartCoroutine(fcMuzzfleFlash());
        Vector3 direction = cam.transform.TransformDirection( Vector3.forward );
       if( Physics.Raycast( cam.transform.position, direction, out hit, range, mask.value ) ) {
         hit.collider.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
         if(hit.transform.renderer != null) {
           // The hit object's texture name picks which impact effect the scene controller selects;
           // a material with no texture gives an empty name and so the default effect.
           textureName = "" + hit.transform.renderer.material.mainTexture;
           sceneControll.sc.selectShootMaterialType(textureName);
         }
         GameObject hitObject = (GameObject)Instantiate(sceneControll.sc.shootHitSelected, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
         // A hitIndex of zero counts as a blood hit and its effect is left unparented; any other
         // effect is parented to the hit object so it moves with it.
         if(sceneControll.sc.hitIndex != 0) hitObject.transform.parent = hit.transform;
           else bloodHit = true;

         // Only rigidbodies that use gravity are pushed: with force 10 a blood hit gets 150 and
         // any other hit 1000 along the shot direction.
         if(hit.rigidbody && hit.rigidbody.useGravity == true) {
           if(bloodHit == true) hit.rigidbody.AddForceAtPosition(force * 15 * direction.normalized, hit.point);
             else hit.rigidbody.AddForceAtPosition(force * 100 * direction.normalized, hit.point);
         }
       }
         // A round is spent whether or not the ray hit anything.
         weaponManager.wm.cz75Bulletsleft--;
         m_LastFrameShot = Time.frameCount;
         fireAudioSource.Play();
         hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.cz75Bulletsleft);
         hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.cz75Clip);
       }

        // Reload weapon from clips;
       public IEnumerator Reload() {
       // Nothing happens with no clips left or with a full clip.
       if(weaponManager.wm.cz75Clip != 0 && weaponManager.wm.cz75Bulletsleft != bulletsPerClip) {
         firing = false;
         animator.SetBool("Reload", true);
         audio.clip = reloadSound;
         audio.Play();
         inReload = true;
         transform.SendMessageUpwards("fcIsReolading", inReload);
         // The two waits add up to reloadTime: with 0.5 the clip swaps after 0.15 s and firing
         // unlocks 0.35 s later.
         yield return new WaitForSeconds(reloadTime - 0.35f);
         // Any rounds still loaded are replaced, not added to, and the clip count is rechecked
         // after the wait.
         if(weaponManager.wm.cz75Clip > 0) {
           weaponManager.wm.cz75Clip--;
           weaponManager.wm.cz75Bulletsleft = bulletsPerClip;
         }
         animator.SetBool("Reload", false);
         yield return new WaitForSeconds(0.35f);
         inReload = false;
         transform.SendMessageUpwards("fcIsReolading", inReload);
         hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.cz75Bulletsleft);
         hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.cz75Clip);
       }
       }

        // Shows muzzle flash for a moment;
       public IEnumerator fcMuzzfleFlash() {
       if(!muzzleFlash.renderer.enabled) {
         muzzleFlash.renderer.enabled = true;
         // Only the local Y angle changes, to a whole number from 0 to 179 degrees.
         muzzleFlash.transform.localEulerAngles = new Vector3(muzzleFlash.transform.localEulerAngles.x, Random.Range(0, 180), muzzleFlash.transform.localEulerAngles.z);
         yield return new WaitForSeconds(0.01f);
         muzzleFlash.renderer.enabled = false;
       }
       }
}
