/*
 * Drives an automatic turret. While the player is inside its area, each frame it picks the nearest
 * entry in targets that is within range and in line of sight, turns its head and top part toward
 * it, and fires hitscan shots from four muzzle points in turn until the ammunition runs out. Shots
 * and the death explosion deal damage by sending ApplyDamage up the hit object's hierarchy.
 * Detonate puts the gun out of action: it sets picked to 1, clears ammunition and turns the top
 * part and tube into loose physics debris. fcSaveGame and fcLoadGame store ammunition, picked and
 * the debris pose in PlayerPrefs, so a load must use the same point as the save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class sentryGunAI : MonoBehaviour
{
    public GameObject headRotate;
    public Transform camaraPoint;
    public Transform topPart;
    public float attackRange = 30.0f;
    public float shootAngleDistance = 10.0f;
    public Transform target;

    public int activeted = 1;// если 1 - активна    

    public float range = 100.0f;
    public float fireRate = 0.3f;
    public float force = 10.0f;
    public float damage = 2.0f;
    public int bulletsPerClip = 500;
    public int clips = 1;
    /// <summary>
    /// Refilled from bulletsPerClip in Start and reduced by one per shot. fcDisableShootingAI sets
    /// it to 0, and Fire does nothing at 0.
    /// </summary>
    public int bulletsLeft;

    /// <summary>
    /// Game time at which the next shot is due. Fire moves it forward by fireRate for each shot.
    /// </summary>
    private float nextFireTime;
    private int m_LastFrameShot = -1;

    public float hitPoints = 100.0f;
    public Transform deadReplacement;
    public AudioClip dieSound;
    public AudioClip fireSoundClip;
    public bool destroided;

    // блок смерти
    public float explosionRadius = 5.0f;
    public float explosionPower = 10.0f;
    public float explosionDamage = 100.0f;
    public float explosionTimeout = 2.0f;

    public float rotationSpeed = 0.5f;

    public Transform firePoint;
    public GameObject muzzleFlash;

    public bool playerMouted;  // была машина активирована
    public Vector3 pointOfShootStart1;
    /// <summary>
    /// Muzzles used in turn by FireOneShot, with indexStartFire wrapping from 3 back to 0, so four
    /// entries must be filled.
    /// </summary>
    public GameObject[] startFirePoints = new GameObject[4];
    public int indexStartFire;

    /// <summary>
    /// Result of the last shot raycast in FireOneShot.
    /// </summary>
    public RaycastHit hit;

    /// <summary>
    /// -1 sets every bit, so by default every layer blocks the line-of-sight casts and the shots.
    /// </summary>
    public LayerMask mask = -1;

    public string textureName;

    public Texture textureHit;
    public sceneControll sceneContr;

    public Transform tube;
    public string id = "";
    public string id2 = "";

    // added target system off other agents via sentryGun
    public Transform AITargetsEnemies;        // word targets object
    /// <summary>
    /// Candidates scanned by FindClosestEnemy. Slot 0 is overwritten by setTargetActive and
    /// fcSetPlayerTargetHead and cleared by fcDisableShootingAI, so the array needs at least one
    /// element.
    /// </summary>
    public Transform[] targets;
    public Transform closest;

    public float rotationX;
    public float myAngle;
    /// <summary>
    /// Set by fcDisableShootingAI. Update then keeps aiming but no longer calls Fire.
    /// </summary>
    public bool deactive;

    /// <summary>
    /// 0 while the gun works. It becomes 1 after Detonate or after a load that restored debris, and
    /// Update only aims while it is 0.
    /// </summary>
    public int picked;

    public bool canFire;
    public bool playerEnter;
    public bool bloodHit;

    // save variable
    public int difficulty;

    void Awake()
    {
        // The spawn x and z, as text, make each gun's save keys distinct. Two guns with the same x
        // and z would share keys.
        id = transform.position.x.ToString();
        id2 = transform.position.z.ToString();
    }
    //---------------------------------------------------------------------------------------------------

    void Start()
    {
        // Difficulty 0 keeps the inspector damage, 1 multiplies it by 4 and any other value by 6.
        // For example, damage 2 becomes 8 at the default index 1.
        difficulty = PlayerPrefs.GetInt("difficultyIndexData", 1);
        if (difficulty == 0)
            damage *= 1;
        else if (difficulty == 1)
            damage *= 4;
        else damage *= 6;
        // Starts with a full clip. fcLoadGame may overwrite this later.
        bulletsLeft = bulletsPerClip;
        // connect sceneObject
        transform.root.BroadcastMessage("assingSceneControll", gameObject);
        //mana обойти всех потомков чаилда и дотащить в массив
        Component[] components;
        components = AITargetsEnemies.GetComponentsInChildren(typeof(Transform));
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void fcMyAngle()
    {
        if (target != null)
        {
            // myAngle is the unsigned angle from 0 to 180 degrees between the top part's forward
            // and the line to the target. With no target, the old value stays.
            var direction = target.position - topPart.position;
            var angle = Vector3.Angle(direction, topPart.forward);
            myAngle = angle;
        }
    }
    //---------------------------------------------------------------------------------------------------

    public virtual Transform FindClosestEnemy()
    {

        Transform bestTarget = null;
        // Squared distances are compared, which avoids square roots. The costly visibility test
        // only runs for a candidate nearer than the current best.
        float closestDistanceSqr = Mathf.Infinity;
        Vector3 currentPosition = transform.position;
        foreach (Transform potentialTarget in targets)
        {
            if (potentialTarget != null)
            {
                Vector3 directionToTarget = potentialTarget.transform.position - currentPosition;
                float dSqrToTarget = directionToTarget.sqrMagnitude;
                // Strict < keeps the earlier element on a tie. The method returns null if no entry
                // is in range and visible.
                if (dSqrToTarget < closestDistanceSqr)
                {
                    if (CanSelectTarget(potentialTarget.transform))
                    {
                        bestTarget = potentialTarget;
                        closestDistanceSqr = dSqrToTarget;

                    }
                }
            }
        }



        return bestTarget;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void fcPlayerEnter(bool _enter)
    {
        // Reached via SendMessageUpwards from the trigger child. Enabling it also turns on the
        // AudioSource, and Update does nothing while playerEnter is false.
        canFire = _enter;
        playerEnter = _enter;
        transform.audio.enabled = _enter;
    }
    //---------------------------------------------------------------------------------------------------

    void Update()
    {
        if (playerEnter)
        {
            if (picked == 0)
            {
                closest = FindClosestEnemy();
                fcMyAngle();
                // At this point target still holds last frame's choice, so the loop sound stops
                // when that target is lost or ammunition is empty.
                if (bulletsLeft == 0 || CanSeeTarget() == false)
                {
                    audio.Stop();
                    audio.loop = false;

                }
                // With nothing visible, the method returns early. target keeps its old value and
                // the gun stays where it points.
                if (closest == null) return;
                target = closest.transform;
                if (destroided == false)
                {
                    // This second check runs on the newly chosen target, after the reassignment
                    // above.
                    if (CanSeeTarget() == false)
                        return;
                    newRotate(target.position);
                    if (deactive == false)
                        Fire();

                }
            }
        }


    }
    //---------------------------------------------------------------------------------------------------

    public virtual bool CanSeeTarget()
    {
        if (target == null)
            return false;

        // Range is measured from camaraPoint, not from the gun root.
        if (Vector3.Distance(camaraPoint.transform.position, target.position) > attackRange)
            return false;

        RaycastHit hit = new RaycastHit();
        // Only true when the first collider on the line has the target itself as its transform.
        // Anything in between, or a hit on a child collider, counts as blocked.
        return Physics.Linecast(camaraPoint.transform.position, target.position, out hit, mask.value) && hit.transform == target;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual bool CanSelectTarget(Transform _target)
    {
        // The same test as CanSeeTarget, but on a given transform and without touching target, so
        // FindClosestEnemy can probe candidates.
        if (_target == null)
            return false;

        if (Vector3.Distance(camaraPoint.transform.position, _target.position) > attackRange)
            return false;

        RaycastHit hit = new RaycastHit();
        return Physics.Linecast(camaraPoint.transform.position, _target.position, out hit, mask.value) && hit.transform == _target;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void setTargetActive(Transform _target)
    {
        targets[0] = _target;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void setTargetDeactive(int _active)
    {
        // Only 0 clears the target. Any other value does nothing.
        if (_active == 0)
            target = null;
    }

    public virtual void RotateTowards(Vector3 position)
    {
        // The direction is flattened to the horizontal plane, and targets under 0.1 units away
        // horizontally are ignored.
        var direction = position - transform.position;
        direction.y = 0;

        if (direction.magnitude >= 0.1f)
        {
            // Each call covers rotationSpeed of the remaining turn, so 0.5 halves the gap per
            // call. The next line then forces x to 270 and z to 0, keeping only yaw.
            headRotate.transform.rotation = Quaternion.Slerp(headRotate.transform.rotation, Quaternion.LookRotation(direction), rotationSpeed);
            headRotate.transform.eulerAngles = new Vector3(270, headRotate.transform.eulerAngles.y, 0);


        }

    }
    //---------------------------------------------------------------------------------------------------

    public virtual void newRotate(Vector3 position)
    {

        var direction = position - transform.position;
        direction.y = 0;

        var direction2 = position - headRotate.transform.position;
        direction2.x = 0;

        float rotationCam;


        // Pitch comes from MathfX.uhelX between a point 1.1 units above the gun and
        // target.position. It reads the target field, not the position argument.
        rotationCam = MathfX.uhelX(transform.position + new Vector3(0, 1.1f, 0), target.position);

        topPart.localEulerAngles = new Vector3(rotationCam, 0, 0);

        // Yaw eases toward the flattened direction by rotationSpeed per call, and then the tilt is
        // pinned as in RotateTowards.
        headRotate.transform.localRotation = Quaternion.Slerp(headRotate.transform.localRotation, Quaternion.LookRotation(direction), rotationSpeed);
        headRotate.transform.localEulerAngles = new Vector3(270, headRotate.transform.localEulerAngles.y, 0);

    }
    //---------------------------------------------------------------------------------------------------

    public virtual void Fire()
    {
        if (bulletsLeft == 0) return;

        // If the schedule fell more than one interval behind, for example after idling, it
        // restarts one frame ago, so no burst of missed shots follows. With fireRate 0.3, time 10
        // and nextFireTime 2, it resets to 10 - deltaTime, fires once and becomes about 10.3.
        if (nextFireTime < Time.time - fireRate)
            nextFireTime = Time.time - Time.deltaTime;

        // Slow frames give several shots in one call. With deltaTime 0.7 and fireRate 0.3, shots
        // are due at t-0.7, t-0.4 and t-0.1, so three fire.
        while (nextFireTime < Time.time && bulletsLeft != 0)
        {
            FireOneShot();
            nextFireTime += fireRate;
        }
        // The tube spins at 1000 degrees per second around its own -y axis while firing.
        tube.Rotate(new Vector3(0, -1, 0) * Time.deltaTime * 1000);
        if (CanSeeTarget())
        {

            audio.clip = fireSoundClip;
            if (!audio.isPlaying)
            {
                audio.Play();
                audio.loop = true;
            }
        }

    }

    //---------------------------------------------------------------------------------------------------

    public virtual void FireOneShot()
    {
        bloodHit = false;

        StartCoroutine(fcMuzzfleFlash());

        // The ray leaves along the current muzzle's forward axis.
        Vector3 direction = startFirePoints[indexStartFire].transform.TransformDirection(Vector3.forward);

        // Shots reach range (100 by default), which is longer than the attackRange used for
        // targeting.
        if (Physics.Raycast(startFirePoints[indexStartFire].transform.position, direction, out hit, range, mask.value))
        {

            hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

            if (hit.transform.renderer != null)
            {
                // No texture gives an empty name, so the default effect.
                textureName = "" + hit.transform.renderer.material.mainTexture;
                // This selects the effect that the next line instantiates. On a hit without a
                // renderer, the previous selection is used again.
                sceneControll.sc.selectShootMaterialType(textureName);
            }
            GameObject hitEffect = (GameObject)Instantiate(sceneControll.sc.shootHitSelected, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));

            // A hitIndex of 0 marks a blood hit, and its effect stays unparented. Other effects
            // are parented to the hit object so they move with it.
            if (sceneControll.sc.hitIndex != 0)
                hitEffect.transform.parent = hit.transform;
            else
                bloodHit = true;

            // Only rigidbodies that use gravity are pushed. With force 10, a blood hit gets 150
            // and others get 1000.
            if (hit.rigidbody && hit.rigidbody.useGravity)
            {
                if (bloodHit)
                    hit.rigidbody.AddForceAtPosition(force * 15 * direction.normalized, hit.point);
                else hit.rigidbody.AddForceAtPosition(force * 100 * direction.normalized, hit.point);
            }
        }
        indexStartFire++;
        if (indexStartFire > 3)
            indexStartFire = 0;
        // Ammunition is spent whether or not the ray hit anything.
        bulletsLeft--;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual IEnumerator fcMuzzfleFlash()
    {
        // A flash that is already visible is left alone. Random.Range with ints gives a yaw from 0
        // to 179.
        if (muzzleFlash.renderer.enabled == false)
        {
            muzzleFlash.renderer.enabled = true;
            muzzleFlash.transform.localEulerAngles = new Vector3(muzzleFlash.transform.localEulerAngles.x, Random.Range(0, 180), muzzleFlash.transform.localEulerAngles.z);
            yield return new WaitForSeconds(0.01f);
            muzzleFlash.renderer.enabled = false;
        }
    }
    //---------------------------------------------------------------------------------------------------

    public virtual int GetBulletsLeft()
    {
        return bulletsLeft;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void Detonate()
    {
        // These flags are set first, so Update stops targeting from the next frame.
        destroided = true;
        picked = 1;

        if (dieSound)
            AudioSource.PlayClipAtPoint(dieSound, tube.transform.position);

        if (deadReplacement)
        {
            // Instantiate the dead version.
            Transform tDeadReplacement = (Transform)Instantiate(deadReplacement, transform.position, transform.rotation);


        }

        canFire = false;

        // The blast runs before hideObject adds a Rigidbody to the top part, so the new debris
        // does not take this explosion's force.
        explosion();
        // хайдим то что осталось
        hideObject();
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void hideObject()
    {
        // Empties the gun and silences it before it becomes debris.
        fcDisableShootingAI();

        Texture t = null;
        // The top part's texture is kept and put on fresh materials for both the top part and the
        // tube.
        t = topPart.renderer.material.mainTexture;
        topPart.renderer.material = new Material(Shader.Find(" Diffuse"));
        topPart.renderer.material.mainTexture = t;

        tube.renderer.material = new Material(Shader.Find(" Diffuse"));
        tube.renderer.material.mainTexture = t;

        // после смерти подгружаем на уровень обломки
        (topPart.GetComponent(typeof(MeshCollider)) as MeshCollider).convex = true;
        // The collider is made convex first because Unity does not allow a non-convex MeshCollider
        // on a non-kinematic Rigidbody.
        topPart.gameObject.AddComponent("Rigidbody");
        (topPart.rigidbody as Rigidbody).mass = 30;

        // The tube gets a convex collider but no Rigidbody here.
        tube.gameObject.AddComponent(typeof(MeshCollider));
        (tube.GetComponent(typeof(MeshCollider)) as MeshCollider).convex = true;
    }

    public virtual void explosion()
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
        foreach (Collider hit in colliders)
        {
            Vector3 closestPoint = hit.ClosestPointOnBounds(explosionPos);
            float distance = Vector3.Distance(closestPoint, explosionPos);
            // Damage falls off linearly with distance to the nearest point of each collider's
            // bounds. With radius 5 and explosionDamage 100, a collider 2 units away takes (1 -
            // 0.4) × 100 = 60.
            float hurtFactor = 1.0f - Mathf.Clamp01(distance / explosionRadius);
            hurtFactor *= explosionDamage;

            hit.SendMessageUpwards("ApplyDamage", hurtFactor, SendMessageOptions.DontRequireReceiver);
        }
        // A second query applies the push, with an upward modifier of 3. Each collider is handled
        // on its own, so a body with several colliders gets the message and the force more than
        // once.
        colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
        foreach (Collider hit in colliders)
            if (hit.rigidbody)
                hit.rigidbody.AddExplosionForce(explosionPower, explosionPos, explosionRadius, 3.0f);
    }

    //---------------------------------------------------------------------------------------------------

    public virtual void fcSetPlayerTargetHead(Transform _targetPlayer)
    {
        // Like setTargetActive, this replaces only slot 0.
        targets[0] = _targetPlayer;
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void setSceneControll(GameObject _sceneCotroll)
    {
        // Stored for this gun. FireOneShot reads the static sceneControll.sc instead.
        sceneContr = (sceneControll)_sceneCotroll.GetComponent(typeof(sceneControll));
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void fcSaveGame(int point)
    {
        // The key is level name + point + x + z. Level "L1", point 2, x "5" and z "-3" give
        // "L125-3", plus suffixes for the other values.
        PlayerPrefs.SetInt(Application.loadedLevelName + point + id + id2, bulletsLeft);
        PlayerPrefs.SetInt(Application.loadedLevelName + point + id + id2 + "picked", picked);

        // The debris pose is stored only once the gun has been picked.
        if (picked == 1)
        {
            PlayerPrefsX.SetVector3(Application.loadedLevelName + point + id + id2 + "position", topPart.transform.position);
            PlayerPrefsX.SetQuaternion(Application.loadedLevelName + point + id + id2 + "rotation", topPart.transform.rotation);
        }

    }
    //---------------------------------------------------------------------------------------------------

    public virtual void fcLoadGame(int point)
    {
        // Without a save, picked defaults to 0 and the gun stays active.
        picked = PlayerPrefs.GetInt(Application.loadedLevelName + point + id + id2 + "picked", 0);
        // Rebuilds the debris physics as hideObject does, but without the material swap or
        // fcDisableShootingAI.
        if (picked == 1)
        {
            canFire = false;
            (topPart.GetComponent(typeof(MeshCollider)) as MeshCollider).convex = true;
            topPart.gameObject.AddComponent("Rigidbody");
            (topPart.rigidbody as Rigidbody).mass = 30;

            tube.gameObject.AddComponent(typeof(MeshCollider));
            (tube.GetComponent(typeof(MeshCollider)) as MeshCollider).convex = true;

            // If no pose was saved, the gun's own transform is the fallback.
            topPart.transform.position = PlayerPrefsX.GetVector3(Application.loadedLevelName + point + id + id2 + "position", transform.position);
            topPart.transform.rotation = PlayerPrefsX.GetQuaternion(Application.loadedLevelName + point + id + id2 + "rotation", transform.rotation);
        }


        // Ammunition defaults to a full clip when nothing was saved.
        bulletsLeft = PlayerPrefs.GetInt(Application.loadedLevelName + point + id + id2, bulletsPerClip);
    }
    //---------------------------------------------------------------------------------------------------

    public virtual void fcDisableShootingAI()
    {
        // Zero ammunition makes Fire return at once, and clearing slot 0 drops the forwarded
        // target.
        bulletsLeft = 0;
        targets[0] = null;
        audio.Stop();
        audio.loop = false;
        deactive = true;

        transform.audio.enabled = false;
    }

}
