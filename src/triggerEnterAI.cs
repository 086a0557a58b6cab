/*
 * A trigger volume that tells the AI above it when a Player-tagged collider enters or leaves, by
 * sending fcAIFow with true or false up the hierarchy and recording 1 or 0 in activeted.
 */
using System;
using UnityEngine;

[Serializable]
public class triggerEnterAI : MonoBehaviour
{
    public int activeted;
    public int destroied;
    

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            activeted = 1;
            // SendMessageUpwards also reaches this object's own components before those of its
            // parents.
            this.transform.SendMessageUpwards("fcAIFow", true);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            activeted = 0;
            this.transform.SendMessageUpwards("fcAIFow", false);
        }
    }

    public virtual void disableBoxCollider(bool _active)
    {
        // Switching the collider off stops further enter and exit messages.
        gameObject.collider.enabled = _active;
    }
}
