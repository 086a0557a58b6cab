/*
 * Sets up an object's renderer from PlayerPrefs quality settings at Start. Shadow casting and
 * receiving follow the stored flags unless inspector flags force them off. A built-in shader is
 * then chosen from normal-map use, specular colour and the PC or mobile shader family.
 */
using UnityEngine;

[System.Serializable]
public class qualitySettingsObjects : MonoBehaviour
{
	public bool forceDisableCastShadow;
	public bool forceDisableReceiveShadows;
	public int disableCastShadows;
	public int disableReceiveShadows;
	public int disableNormalMaps;
	public int platformType;
	public int PCshader;
	public bool specularColor = true;
	public bool normalMaps;
	public bool skinRender;
	public bool meshRenderer;
	public GameObject rootObject;
	
	public virtual void Start()
	{
		this.disableCastShadows = PlayerPrefs.GetInt("disableCastShadowsData", 0);
		this.disableReceiveShadows = PlayerPrefs.GetInt("disableReceiveShadowsData", 0);
		this.disableNormalMaps = PlayerPrefs.GetInt("disableNormalMapsData", 0);
		this.PCshader = PlayerPrefs.GetInt("PCshaderData", 0);
		if (this.disableReceiveShadows == 1)
		{
			this.gameObject.renderer.receiveShadows = false;
		}
		else
		{
			this.gameObject.renderer.receiveShadows = true;
		}
		if (this.disableCastShadows == 1)
		{
			this.gameObject.renderer.castShadows = false;
		}
		else
		{
			this.gameObject.renderer.castShadows = true;
		}
		// The force flags run after the stored settings, so they can only turn shadows off, never
		// on.
		if (this.forceDisableCastShadow)
		{
			this.gameObject.renderer.castShadows = false;
		}
		if (this.forceDisableReceiveShadows)
		{
			this.gameObject.renderer.receiveShadows = false;
		}
		// The stored disableNormalMapsData value is overwritten here, so only the normalMaps field
		// chooses between the plain and bumped shaders.
		if (!this.normalMaps)
		{
			this.disableNormalMaps = 0;
		}
		else
		{
			this.disableNormalMaps = 1;
		}
		if (this.disableNormalMaps == 0)
		{
			if (this.PCshader == 1)
			{
				this.renderer.material.shader = Shader.Find("Diffuse");
			}
			else
			{
				this.renderer.material.shader = Shader.Find("Mobile/Diffuse");
			}
		}
		// Example: normalMaps true, specularColor false and PCshader 0 give Mobile/Bumped Diffuse;
		// with PCshader 1 the result is Bumped Diffuse.
		if (this.disableNormalMaps == 1)
		{
			if (this.specularColor)
			{
				if (this.PCshader == 1)
				{
					this.renderer.material.shader = Shader.Find("Bumped Specular");
				}
				else
				{
					this.renderer.material.shader = Shader.Find("Mobile/Bumped Specular");
				}
			}
			else if (this.PCshader == 1)
			{
				this.renderer.material.shader = Shader.Find("Bumped Diffuse");
			}
			else
			{
				this.renderer.material.shader = Shader.Find("Mobile/Bumped Diffuse");
			}
		}
		if (this.skinRender)
		{
			// Runs after the shader swap and sends the material's main texture to setSkinTexture
			// handlers on this object and its parents.
			this.transform.SendMessageUpwards("setSkinTexture", this.renderer.material.mainTexture);
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void setControll(int _platform)
	{
		this.platformType = _platform;
	}
	
	public virtual void fcRendererActive(bool _active)
	{
		this.renderer.enabled = _active;
		this.meshRenderer = _active;
	}
	
	public virtual void Main()
	{
	}
}
