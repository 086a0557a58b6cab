/*
 * Caches this object's GUITexture and lets callers show or hide it.
 */
using System;
using UnityEngine;

[Serializable]
public class hudNumber : MonoBehaviour
{
    public GUITexture guiTextureObject;

    public virtual void Awake()
    {
        guiTextureObject = (GUITexture)gameObject.GetComponent(typeof(GUITexture));
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void disableGUI(bool _value)
    {
        // Does nothing if no GUITexture was found in Awake.
        if (guiTextureObject != null)
            guiTextureObject.enabled = _value;
    }
}
