using System;
using UnityEngine;

/// <summary>
/// Pacing helper for the melee weapon: reads the swing curve and spaces hits.
/// </summary>
[Serializable]
public class crowbar_thick : MonoBehaviour
{
    //fire rate 
    public float fireRate = 0.05f;
    //private variable to set next fire time
    private float nextFireTime = 0.0f;

    public Animator animator;
    public float firing;

    //texture name
    public string textureName;
    //texture for bullet hole
    public Texture textureHit;

    // scene controller
    public sceneControll sceneContr;

    public float hitPoints;

    public bool canHit = true;


    public virtual void Start()
    {

    }

    public virtual void OnEnable()
    {
        transform.root.BroadcastMessage("assingSceneControll", gameObject);
    }

    public virtual void Update()
    {

        // firing mirrors the animator's FiringCurve, so hit timing follows the swing animation.
        firing = animator.GetFloat("FiringCurve");
    }

    //triger method to check triger collision
    public virtual void OnTriggerEnter(Collider other)
    {
        // Only during a live swing; oneHitWait then blocks further hits of the same swing.
        if (firing > 0 && canHit)
        {
            hitObject();
            other.SendMessage("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
            StartCoroutine(oneHitWait());
        }
    }

    //assing sceen controller instance to get metod from outside
    public virtual void setSceneControll(GameObject _sceneCotroll)
    {
        sceneContr = (sceneControll)_sceneCotroll.GetComponent(typeof(sceneControll));
    }

    // listener mathod - get hitpoints from triger body scripts
    public virtual void setHitPointsBody(float _hitPoints)
    {

        hitPoints = _hitPoints;
    }

    //hit method to check time diiference between hits
    public virtual void hitObject()
    {
        // Same scheduling as the rifle: after a pause the next hit time restarts one frame back
        // instead of catching up.
        if ((Time.time - fireRate) > nextFireTime)
            nextFireTime = Time.time - Time.deltaTime;

        // Advances nextFireTime past the current time in fireRate steps; 0.05 gives at most one
        // step per 50 ms.
        while (nextFireTime < Time.time)
            nextFireTime += fireRate;
    }

    //short wait between hits
    public virtual System.Collections.IEnumerator oneHitWait()
    {
        // canHit stays false for 0.2 s so one swing registers a single hit.
        canHit = false;
        yield return new WaitForSeconds(0.2f);
        canHit = true;
    }
}
