using ImV = System;
using ImU = UnityEngine;

[System.Serializable]
public class forceCrouch : ImU.MonoBehaviour
{
    public bool rg;

    public new void Start()
    {
    }

    public new void Update()
    {
    }

    public new void OnTriggerEnter(ImU.Collider other)
    {
        bool isTrue = true;

        if (((ImU.Component)other).CompareTag("Player"))
        {
            // Only zones with rg set force a crouch, while every zone stops the player from
            // rising.
            if (this.rg == isTrue)
                ((ImU.Component)other).BroadcastMessage("fcForceCrouch", true, ImU.SendMessageOptions.DontRequireReceiver);

            ((ImU.Component)other).BroadcastMessage("fcCanPlayerRise", false, ImU.SendMessageOptions.DontRequireReceiver);
        }
    }

    public new void OnTriggerExit(ImU.Collider other)
    {
        bool isTrue = true;

        // Exit undoes enter in the reverse order, allowing rise first and then releasing the
        // forced crouch.
        if (((ImU.Component)other).CompareTag("Player"))
        {
            ((ImU.Component)other).BroadcastMessage("fcCanPlayerRise", true, ImU.SendMessageOptions.DontRequireReceiver);

            if (this.rg == isTrue)
                ((ImU.Component)other).BroadcastMessage("fcForceCrouch", false, ImU.SendMessageOptions.DontRequireReceiver);
        }
    }
}
