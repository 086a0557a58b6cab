using ImV = System;
using ImU = UnityEngine;

[System.Serializable]
public class deathCamera : ImU.MonoBehaviour
{
    public new void Start()
    {
        ((ImU.Component)((ImU.Component)this).transform.root).BroadcastMessage("setPlayerTargetDeath", (ImU.Component)((ImU.Component)this).transform, ImU.SendMessageOptions.DontRequireReceiver);
    }

    public new void Update()
    {
    }
}
