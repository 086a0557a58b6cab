/*
 * Holds the damage value for an enemy hand collider, set through setDamageToHand, and lets that
 * collider be switched on or off.
 */
using System;
using UnityEngine;

[Serializable]
public class enemyHands : MonoBehaviour
{
    public float damage;
    

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Reacts only to colliders tagged Player.
        if (other.CompareTag("Player"))
        {
        }
    }

    public virtual void setDamageToHand(float _damage)
    {
        damage = _damage;
    }

    public virtual void disableBoxCollider(bool _active)
    {
        gameObject.collider.enabled = _active;
    }
}
