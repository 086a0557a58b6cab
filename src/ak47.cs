/*
 * Runs a hitscan automatic rifle whose ammo counts live in weaponManager.wm and are mirrored to
 * the HUD. Each enable reads the control type, refreshes the HUD and sets draw for 1.3 seconds,
 * during which Update will not fire. Update turns the held trigger into Fire calls, and Fire
 * spends elapsed fireRate intervals on FireOneShot, which raycasts from cam, damages and pushes
 * what it hits and uses up one bullet. An empty magazine with clips left starts Reload, which
 * holds inReload to block firing until a full magazine is in.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ak47 : MonoBehaviour
{
    /// <summary>
    /// -1 sets every bit, so the raycast checks all layers unless narrowed in the inspector.
    /// </summary>
    public LayerMask mask = -1;

    public bool inReload = false;

    public float range = 100.0f;

    /// <summary>
    /// Seconds between shots; 0.05 allows up to 20 shots per second.
    /// </summary>
    public float fireRate = 0.05f;

    public float force = 10;
    public float damage = 5.0f;

    public int bulletsPerClip = 40;
    public float reloadTime = 0.5f;

    public RaycastHit hit;
    private float nextFireTime = 0.0f;
    private int m_LastFrameShot = -1;
    /// <summary>
    /// 0 reads the Fire1 button and 1 reads touchControll; Update ignores any other value.
    /// </summary>
    public int controllType;

    //texture name
    public string textureName;
    //texture for bullet hole
    public Texture textureHit;
    //hit point color
    public Color hitColor;

    public void Awake()
    {
        // A separate source plays only the shot clip, so the draw, reload and empty sounds swapped
        // on the default audio source never cut it off.
        fireAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));	

        fireAudioSource.playOnAwake = false;
        fireAudioSource.clip = fireSound;
    }

    //sounds of weapon
    public AudioClip fireSound;
    public AudioClip reloadSound;
    public AudioClip outAmmo;
    public AudioClip drawSound;

    public GUIText ammoInfo;

    public bool firing;
    public Animator animator;
    public bool draw;
    public bool bloodHit;
    public GameObject muzzleFlash;

    public SkinnedMeshRenderer akObject;
    public SkinnedMeshRenderer akSObject;
    public AudioSource fireAudioSource;

    public Transform cam;

    public void OnEnable()
    {
        controllType = sceneControll.platformType;

        //get animator
        animator = (Animator)gameObject.GetComponent(typeof(Animator));

        //show weapon on HUD
        if (hudWeaponsNumbers.hwn != null)
        {
            hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.ak47Bulletsleft);
            hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.ak47Clip);
        }

        //disable weapon mesh
        akObject.enabled = false;
        akSObject.enabled = false;
        StartCoroutine(showMesh());

        animator.SetBool("Draw", true);
        // yield draw sound
        StartCoroutine(endDraw());

    }

    public IEnumerator fcDrawSound()
    {
        yield return new WaitForSeconds(0.8f);

        audio.clip = drawSound;
        audio.Play();

    }

    public IEnumerator showMesh()
    {
        yield return new WaitForSeconds(0.3f);
        akObject.enabled = true;
        akSObject.enabled = true;
    }

    /// <summary>
    /// Holds draw true for 0.8 seconds of animation plus 0.5 seconds after it, 1.3 seconds in all,
    /// while the draw sound starts 0.8 seconds in from its own coroutine.
    /// </summary>
    public IEnumerator endDraw()
    {

        draw = true;
        StartCoroutine(fcDrawSound());
        yield return new WaitForSeconds(0.8f);
        animator.SetBool("Draw", false);
        yield return new WaitForSeconds(0.5f);
        draw = false;

    }

    public void Update()
    {

        if (controllType == 1)
        {
            // Fires only while the trigger is held, the draw has ended and no reload runs;
            // otherwise firing drops so the Fire animation stops.
            if (touchControll.firing == 1 && !draw && !inReload)
                Fire();
            else
                firing = false;

            animator.SetBool("Fire", firing);

            weaponManager.wm.fcIsFiring(firing);

        }


        if (controllType == 0)
        {
            // A timeScale of zero blocks shooting on this path only.
            if (Input.GetButton("Fire1") && !draw && Time.timeScale != 0 && !inReload)
                Fire();
            else
                firing = false;

            animator.SetBool("Fire", firing);

        }
    }


    public void Fire()
    {
        //empty magazines
        if (weaponManager.wm.ak47Bulletsleft == 0 && weaponManager.wm.ak47Clip > 0)
        {
            // inReload keeps a second Reload from starting while one waits; the shot loop below
            // then does nothing because no bullets are left.
            if (!inReload)
                StartCoroutine(Reload());
        }
        //no ammo 
        if (weaponManager.wm.ak47Bulletsleft == 0 && weaponManager.wm.ak47Clip == 0)
        {
            firing = false;
            audio.clip = outAmmo;

            // The empty clip plays only when the default source is idle, so holding the trigger
            // repeats it instead of restarting it every frame.
            if (!audio.isPlaying)
                audio.Play();
        }
        else
        {
            // If the pending shot is older than one fireRate, the schedule restarts one frame back
            // so a shot fires now, and the loop catches up on the rest. With fireRate 0.05 and a
            // 0.12 second frame ending at 1.12, nextFireTime becomes 1.00 and shots fire at 1.00,
            // 1.05 and 1.10, leaving 1.15.
            if ((Time.time - fireRate) > nextFireTime)
                nextFireTime = Time.time - Time.deltaTime;

            // Several shots can go out in one frame, but the bullet check ends the loop once the
            // magazine is empty.
            while (nextFireTime < Time.time && weaponManager.wm.ak47Bulletsleft != 0)
            {
                FireOneShot();
                firing = true;
                nextFireTime += fireRate;
            }

        }


    }

    /// <summary>
    /// The bullet is spent whether or not the ray hits anything.
    /// </summary>
    public void FireOneShot()
    {
        bloodHit = false;

        //cameras z axis
        Vector3 direction = cam.transform.TransformDirection(Vector3.forward);
        //if object was hitted
        if (Physics.Raycast(cam.transform.position, direction, out hit, range, mask.value))
        {

            //send ApplyDamge message to hitten object
            hit.collider.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

            //get texture name from hit point (none without a texture: the default effect)
            if (hit.transform.renderer != null)
            {
                // String concatenation gives the texture's text form and tolerates a null
                // mainTexture.
                textureName = "" + hit.transform.renderer.material.mainTexture;
                sceneControll.sc.selectShootMaterialType(textureName);
            }

            //make hit point on hit transform
            GameObject hitParticle = (GameObject)Instantiate(sceneControll.sc.shootHitSelected, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));

            //make hit point
            if (sceneControll.sc.hitIndex != 0)
                hitParticle.transform.parent = hit.transform;
            else
                bloodHit = true;

            //if hitten object has rigidbody
            if (hit.rigidbody && hit.rigidbody.useGravity)
            {
                //add force to rigidbody
                if (bloodHit)
                    hit.rigidbody.AddForceAtPosition(force * 15 * direction.normalized, hit.point);
                else
                    hit.rigidbody.AddForceAtPosition(force * 100 * direction.normalized, hit.point);
            }

        }

        //one bullet less
        weaponManager.wm.ak47Bulletsleft--;

        // Register that we shot this frame,
        // so that the particles emitted during this frame are added to the scene.
        m_LastFrameShot = Time.frameCount;

        // Play sound
        fireAudioSource.Play();


        // Started on every shot, but the flash only shows again after its previous showing has
        // ended.
        StartCoroutine(fcMuzzfleFlash());

        hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.ak47Bulletsleft);
        hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.ak47Clip);

    }


    public IEnumerator Reload()
    {
        // Does nothing with no clips left or a magazine already full.
        if (weaponManager.wm.ak47Clip != 0 && weaponManager.wm.ak47Bulletsleft != bulletsPerClip)
        {
            //disable firing
            firing = false;

            //play animatioon
            animator.SetBool("Reload", true);
            //play sound
            audio.clip = reloadSound;
            audio.Play();

            inReload = true;
            // Tells parent objects the reload started; the same message with false follows when it
            // ends.
            transform.SendMessageUpwards("fcIsReolading", inReload);

            // With the default reloadTime of 0.5 this wait is 0.15 seconds, and the last 0.35
            // follow the ammo swap, so the whole reload lasts reloadTime.
            yield return new WaitForSeconds(reloadTime - 0.35f);

            //magazines less
            if (weaponManager.wm.ak47Clip > 0)
            {
                // The clip count is checked again after the wait. The magazine is then set to
                // bulletsPerClip rather than added to, so bullets still in it are dropped.
                weaponManager.wm.ak47Clip--;
                //add bullets
                weaponManager.wm.ak47Bulletsleft = bulletsPerClip;
            }

            animator.SetBool("Reload", false);

            yield return new WaitForSeconds(0.35f);
            //enable firing

            inReload = false;
            transform.SendMessageUpwards("fcIsReolading", inReload);


            hudWeaponsNumbers.hwn.numbersToGUIHUD1(weaponManager.wm.ak47Bulletsleft);
            hudWeaponsNumbers.hwn.numbersToGUIHUD2(weaponManager.wm.ak47Clip);
        }


    }


    /// <summary>
    /// Does nothing while the flash is already visible. Random.Range with integer bounds gives
    /// whole degrees from 0 to 179, and the flash hides again after 0.01 seconds.
    /// </summary>
    public IEnumerator fcMuzzfleFlash()
    {

        if (!muzzleFlash.renderer.enabled)
        {
            muzzleFlash.renderer.enabled = true;
            //random rotate of muzzle flash
            muzzleFlash.transform.localEulerAngles = new Vector3(muzzleFlash.transform.localEulerAngles.x, UnityEngine.Random.Range(0, 180), muzzleFlash.transform.localEulerAngles.z);
            yield return new WaitForSeconds(0.01f);
            muzzleFlash.renderer.enabled = false;
        }
    }
}
