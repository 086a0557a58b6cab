/*
 * Scrolls the material's main and bump textures over time, and turns on the main camera's depth
 * texture when the shader is supported.
 */
using System;
using UnityEngine;

[Serializable]
public class UVScroller : MonoBehaviour
{
    public float scrollSpeed;
    
    public UVScroller()
    {
        this.scrollSpeed = 0.1f;
    }

    public void Update()
    {
        if (this.renderer.material.shader.isSupported) Camera.main.depthTextureMode = Camera.main.depthTextureMode | DepthTextureMode.Depth;
        var _offset = Time.time * this.scrollSpeed;
        // The bump map's horizontal offset runs negative at a seventh of the vertical rate, and
        // the main texture's runs positive at a tenth.
        this.renderer.material.SetTextureOffset("_BumpMap", new Vector2(_offset / -7, _offset));
        this.renderer.material.SetTextureOffset("_MainTex", new Vector2(_offset / 10, _offset));
    }
}
