/*
 * Relays hits on one body part up the hierarchy as ApplyDamageMain. A body part passes the damage
 * on unchanged, while a head part passes a fixed share that setHitPointsBody works out from a shot
 * count drawn at random in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class damegeRecevier : MonoBehaviour
{
    public float hitPoints;
    public bool headPart;
    public float damageToApply;
    public int bulletToHead;
    

    public virtual void Awake()
    {
        // Integer range, so 0 to 3.
        if (headPart == true)
            bulletToHead = UnityEngine.Random.Range(0, 4);
        
    }

    public virtual void Start()
    {
    }

    public virtual void ApplyDamage(float damage)
    {
        // A hit of exactly a quarter of hitPoints sets the head share to that quarter.
        if (damage == hitPoints / 4)
            damageToApply = hitPoints / 4;// one shoot of 4;
        else
            damageToApply = damageToApply;

        if(!headPart)
            this.transform.SendMessageUpwards("ApplyDamageMain", damage);
        else
        {
            this.transform.SendMessageUpwards("ApplyDamageMain", damageToApply);
            hitPoints -= damageToApply;
        }
    }

    public virtual void setHitPointsBody(float _hitPoints){
        hitPoints = _hitPoints;
        // Example with 100 hit points: 0 gives 100, 1 gives 55, 2 gives about 36.7 and 3 gives
        // 27.5. The 1.1 factor makes the chosen number of head shots deal 110 in total, enough to
        // kill.
        if (bulletToHead == 0)
            damageToApply = hitPoints;
        else if (bulletToHead == 1)
            damageToApply = (hitPoints / 2) * 1.1f;
        else if (bulletToHead == 2)
            damageToApply = (hitPoints / 3) * 1.1f;
        else
            damageToApply = (hitPoints / 4) * 1.1f;
        
    }
    public virtual void disableBoxCollider(bool _active)
    {
        gameObject.collider.enabled = _active;
    }

    public virtual void randomBulletHead()
    {
    }
}
