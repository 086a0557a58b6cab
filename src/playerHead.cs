using ImV = System;
using ImU = UnityEngine;

[System.Serializable]
public class playerHead : ImU.MonoBehaviour
{
    public new void Start()
    {
    }

    public new void Update()
    {
    }
}
