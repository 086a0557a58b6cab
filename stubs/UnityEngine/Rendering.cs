// Stand-in for Unity 4's rendering and GUI types (UnityEngine): textures, shaders, materials, renderers,
// cameras, lights, quality and render settings, GUITexture/GUIText and the immediate GUI.
// Plain bookkeeping, no renderer: values are stored, GUI records what was drawn each frame.
// Not Unity's code: written from the scripts' use of it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// A blank texture: no pixels are kept.
		public Texture2D(int width, int height) { }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		Shader() { }

		/// Every shader is there: the one of that name, the same object on each call.
		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s) || s == null) found[name] = s = new Shader { name = name };
			return s;
		}
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		Material own;
		public bool enabled = true;
		public Material sharedMaterial;
		public bool castShadows = true, receiveShadows = true;

		/// The renderer's own material: a copy of the shared one, made on first use (as Unity does).
		public Material material
		{
			get
			{
				if (own == null || !ReferenceEquals(own, sharedMaterial))
				{
					own = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material(Shader.Find("Diffuse"));
					sharedMaterial = own;
				}
				return own;
			}
			set { own = sharedMaterial = value; }
		}
		public Material[] materials { get { return new Material[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
		internal bool wasVisible;
		/// Plain culling: enabled on an active object, its position in front of the main camera and
		/// on the screen.
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 p = cam.WorldToScreenPoint(transform.position);
				return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
			}
		}

		// A copy shares the material until it asks for its own.
		internal override void AfterClone() { own = null; }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		internal override void AfterClone() { base.AfterClone(); positions = (Vector3[])positions.Clone(); }
	}

	[Flags]
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public bool hdr;
		public DepthTextureMode depthTextureMode;

		/// The first enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Live<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		/// A plain perspective projection (vertical field of view): pixels from the bottom left, z = distance along forward.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = transform.InverseTransformDirection(position - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector3(Screen.width / 2f + d.x / d.z * f, Screen.height / 2f + d.y / d.z * f, d.z);
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.None;
		public float shadowStrength = 1f;
		public float shadowSoftness = 4f;
		public float shadowSoftnessFade = 1f;
		public float range = 10f;
		public Color color = Color.white;
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }
	public enum ShadowProjection { CloseFit, StableFit }

	/// The quality levels of a new Unity 4 project; the current level starts at "Good". Setting a
	/// level stores it only: the scripts set each value themselves.
	public static class QualitySettings
	{
		public static string[] names { get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		static int level;
		public static AnisotropicFiltering anisotropicFiltering;
		public static int antiAliasing;
		public static BlendWeights blendWeights;
		public static int masterTextureLimit;
		public static int pixelLightCount;
		public static int shadowCascades;
		public static float shadowDistance;
		public static ShadowProjection shadowProjection;
		public static int vSyncCount;

		static QualitySettings() { Reset(); }

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }

		internal static void Reset()
		{
			level = 3;
			anisotropicFiltering = AnisotropicFiltering.Enable; antiAliasing = 0; blendWeights = BlendWeights.TwoBones;
			masterTextureLimit = 0; pixelLightCount = 2; shadowCascades = 2; shadowDistance = 40f;
			shadowProjection = ShadowProjection.StableFit; vSyncCount = 1;
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		internal static void Reset() { fog = false; }
	}

	public static class SystemInfo
	{
		public static bool supportsShadows { get { return true; } }
	}

	public class GUIElement : Behaviour
	{
		/// A GUITexture is hit inside its pixelInset, offset by its position times the screen size,
		/// active or not (the scripts check that themselves). A GUIText is never hit.
		public bool HitTest(Vector3 screenPosition)
		{
			GUITexture t = this as GUITexture;
			if (t == null) return false;
			Rect r = t.pixelInset;
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height).Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
	}

	public class GUISkin : Object { }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	/// The immediate GUI, once a frame: a button is pressed when this frame's Fire1 release lies in
	/// its rect and the press lay in it too, the button drawn then (GUI coordinates, origin top
	/// left); a slider takes its value from the pointer's x while Fire1, pressed in its rect, is
	/// held. What is drawn is recorded in drawn as "Label:text", "Button:text or texture name",
	/// "Texture:name"; it is cleared before each OnGUI.
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		public static GUISkin skin;
		public static Color color = Color.white;

		static readonly List<Rect> pressed = new List<Rect>();

		internal static void BeginFrame() { drawn.Clear(); if (Input.GetButtonDown("Fire1") || !Input.GetButton("Fire1") && !Input.GetButtonUp("Fire1")) pressed.Clear(); }
		internal static void Reset() { drawn.Clear(); pressed.Clear(); skin = null; color = Color.white; }

		// As Unity's hot control: a button is clicked by a release over it that follows a press over it.
		static bool Clicked(Rect position)
		{
			Vector3 m = Input.mousePosition;
			bool over = position.Contains(new Vector2(m.x, Screen.height - m.y));
			if (over && Input.GetButtonDown("Fire1")) pressed.Add(position);
			return Input.GetButtonUp("Fire1") && over && pressed.Contains(position);
		}

		public static bool Button(Rect position, string text) { drawn.Add("Button:" + text); return Clicked(position); }
		public static bool Button(Rect position, Texture image) { drawn.Add("Button:" + (image != null ? image.name : "")); return Clicked(position); }
		public static void Label(Rect position, string text) { drawn.Add("Label:" + text); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { drawn.Add("Texture:" + (image != null ? image.name : "")); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Clicked(position);
			if (!Input.GetButton("Fire1") || !pressed.Contains(position)) return value;
			return Mathf.Lerp(leftValue, rightValue, (Input.mousePosition.x - position.x) / position.width);
		}
	}
}
