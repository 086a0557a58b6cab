using System;
using UnityEngine;

/// <summary>
/// Proximity bomb. Once active it casts a ray along its up axis, draws the trip line to the hit
/// point and explodes when a Player, PlayerBox or Enemy crosses it.
/// </summary>
[Serializable]
public class bompObject : MonoBehaviour
{
    // Bomb object.
    //default explosion radius
    public float explosionRadius = 10.0f;
    //default explosion power
    public float explosionPower = 800.0f;
    //default explosion damage
    public float explosionDamage = 100.0f;
    //default explosion time
    public float explosionTimeout = 2.0f;

    //prefab of explosion
    public AudioClip explosionSound;
    public GameObject explosionPrefab;

    //impacts sounds
    public AudioClip[] impactSounds;
    //sound of activated bomb object
    public AudioClip activatedSound;

    //layer mask to check collision
    public LayerMask mask = -1;

    //check is bomb picked or not
    public int picked = 0;

    public RaycastHit hit;

    //trajectory line
    public LineRenderer lindeRender;

    //bomb in active mode
    public bool bombActivated = false;

    //child object
    public GameObject @object;

    public virtual void Start()
    {

    }

    //explode bomb method
    public virtual void explosion()
    {
        //get exploion center
        Vector3 explosionCenter = transform.position;

        //bomb activated - false;
        bombActivated = false;

        //get all colliders 
        Collider[] hitColliders = Physics.OverlapSphere(explosionCenter, explosionRadius);

        //explosion damage
        foreach (Collider hitCollider in hitColliders)
        {

            Vector3 closestPoint = hitCollider.ClosestPointOnBounds(explosionCenter);

            float distance = Vector3.Distance(closestPoint, explosionCenter);

            //Damage proporionaly on distance
            float checkedDamage = 1.0f - Mathf.Clamp01(distance / explosionRadius);
            checkedDamage *= explosionDamage;

            //Apply damge to every objects in explosion area
            hitCollider.SendMessageUpwards("ApplyDamage", checkedDamage, SendMessageOptions.DontRequireReceiver);

        }

        //get new colliders
        hitColliders = Physics.OverlapSphere(explosionCenter, explosionRadius);

        //explosion force
        foreach (Collider col in hitColliders)
        {
            //if has rigidbody
            if (col.rigidbody)
            {
                //if ragdoll smaller force
                if (col.collider.CompareTag("Ragdoll") || col.collider.CompareTag("Player") || col.collider.CompareTag("PlayerBox"))
                    col.rigidbody.AddExplosionForce(explosionPower, explosionCenter, explosionRadius, 0.0f);
                else
                    col.rigidbody.AddExplosionForce(explosionPower * 10, explosionCenter, explosionRadius, 0.0f);
            }
        }

        //if prefab not null make instance of explosion
        if (explosionPrefab != null)
        {
            GameObject hitParticles = (GameObject)GameObject.Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        }

        //create audio instance
        AudioSource explosionAudio = sceneControll.PlayClipAt(explosionSound, transform.position);
        // Raises the explosion audio's minDistance so it stays loud over a wider area.
        explosionAudio.minDistance = 10f;

        //set picked = 1
        picked = 1;
        //disable bomb object
        disableBombObject();
    }

    //disable bomb object - destroy sphere, sphere mesh and trajectory line
    public virtual void disableBombObject()
    {
        bombDynamicContent.bdc.fcUpdatePositionsBombs();

        ((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = false;
        gameObject.renderer.enabled = false;
        @object.renderer.enabled = false;
        bombActivated = false;
        Destroy((LineRenderer)gameObject.GetComponent(typeof(LineRenderer)));
    }
    //collision method
    public virtual void OnCollisionEnter(Collision collision)
    {

    }

    //apply damage method
    public virtual void ApplyDamage(float damage)
    {
        //if not picked
        if (picked == 0)
        {
            //set picked
            picked = 1;
            //explode bomb
            explosion();

        }
    }
    //update method
    public virtual void Update()
    {
        //if bomb - active
        if (bombActivated == true)
        {
            //get direction
            Vector3 direction = transform.TransformDirection(Vector3.up);

            // the 100 is the maximum distance of the raycast.
            if (Physics.Raycast(transform.position, direction, out hit, 100, mask.value))
            {
                //if trajectory line
                if (hit.collider)
                {
                    //add points to render
                    lindeRender.SetPosition(0, transform.position);
                    lindeRender.SetPosition(1, hit.point);
                }
                //if hittten object has tag - Player or Enemy - explode
                if (hit.collider.CompareTag("Enemy") || hit.collider.CompareTag("Player") || hit.collider.CompareTag("PlayerBox"))
                {
                    // spent first, as ApplyDamage does, so the blast reaching the bomb itself does not set it off again
                    picked = 1;
                    explosion();
                }
            }
        }
    }

    //bomb on 
    public virtual System.Collections.IEnumerator fcBombOn()
    {
        //wait 3 seconds
        yield return new WaitForSeconds(3);
        //set bomb as activated
        bombActivated = true;
        //play activation sound
        sceneControll.PlayClipAt(activatedSound, transform.position);
    }

    //load bomb
    public virtual void fcLoadBomb()
    {
        bombActivated = true;
    }

    //method for hud explosive manager script
    public virtual int fcIsDestroyed()
    {
        return picked;
    }
}
