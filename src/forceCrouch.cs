/*
 * Trigger volume that, for colliders tagged Player, forbids standing up while inside and, when rg
 * is set, also forces a crouch; leaving reverses both.
 */
using UnityEngine;

[System.Serializable]
public class forceCrouch : MonoBehaviour
{
    public bool rg;

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (this.rg)
                other.BroadcastMessage("fcForceCrouch", true, SendMessageOptions.DontRequireReceiver);

            other.BroadcastMessage("fcCanPlayerRise", false, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Rising is allowed again before the forced crouch is lifted, the reverse of the entry
            // order.
            other.BroadcastMessage("fcCanPlayerRise", true, SendMessageOptions.DontRequireReceiver);

            if (this.rg)
                other.BroadcastMessage("fcForceCrouch", false, SendMessageOptions.DontRequireReceiver);
        }
    }
}
