using ImV = System;
using ImU = UnityEngine;

[System.Serializable]
public class simpleDetectCollision : ImU.MonoBehaviour
{
    public new void Start()
    {
    }

    public new void Update()
    {
    }

    public new void OnCollisionStay(ImU.Collision other)
    {
    }
}
