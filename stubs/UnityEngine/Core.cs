// Stand-in for the core of the Unity 4 engine (UnityEngine): objects, components, messages,
// coroutines, time, input, screen, levels, PlayerPrefs and Resources, plus the small Host API
// through which a program does the engine's part (builds scenes, registers levels, steps frames).
// Plain and deterministic; no renderer. Not Unity's code: written from the scripts' use of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Engine.destroys.Add(new KeyValuePair<float, Object>(Time.time + t, o)); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// original must be a GameObject or a Component here, and any other Object, such as a
			// material or texture, fails this cast. Unity's Instantiate copies such assets as
			// well.
			GameObject src = original is Component c ? c.gameObject : (GameObject)original;
			GameObject copy = Engine.Clone(src, position, rotation);
			if (original is Component oc) return copy.GetComponents(oc.GetType())[Array.IndexOf(src.GetComponents(oc.GetType()), oc)];
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> found = typeof(GameObject).IsAssignableFrom(type)
				? Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).Cast<Object>()
				: Engine.Live<Component>().Where(type.IsInstanceOfType).Cast<Object>();
			Object[] list = found.ToArray();
			Object[] result = (Object[])Array.CreateInstance(type, list.Length);
			Array.Copy(list, result, list.Length);
			return result;
		}

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		/// <summary>
		/// A tag that is not defined just compares unequal in this stub, whereas Unity reports an
		/// error for it.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			List<GameObject> tree = Engine.Tree(this).Where(g => g.activeInHierarchy).ToList();
			// A deactivated object's coroutines stop; a disabled script's go on (as in Unity).
			if (!value) foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) { if (c is MonoBehaviour m) m.StopAllCoroutines(); Engine.Disable(c); }
			activeSelf = value;
			if (value) Engine.AwakeTree(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (!Engine.building && activeInHierarchy) Engine.Wake(c);
			return c;
		}
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			c.OnAttach();
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return Engine.Typed(components.Where(c => !c.destroyed && type.IsInstanceOfType(c)), type); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return Engine.Typed(Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)), type);
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return (T[])GetComponentsInChildren(typeof(T)); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Engine.Send(new[] { this }, method, value, options); }
		public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value) { BroadcastMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { Engine.Send(Engine.Tree(this), method, value, options); }
		public void SendMessageUpwards(string method) { SendMessageUpwards(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, object value) { SendMessageUpwards(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { SendMessageUpwards(method, null, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options)
		{
			List<GameObject> up = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) up.Add(t.gameObject);
			Engine.Send(up, method, value, options);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.tag == t; }

		internal virtual void OnAttach() { }
		internal virtual void AfterClone() { }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public Light light { get { return go.light; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public ConstantForce constantForce { get { return go.constantForce; } }

		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { go.SendMessage(method, value, options); }
		public void BroadcastMessage(string method) { go.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { go.BroadcastMessage(method, value); }
		public void BroadcastMessage(string method, SendMessageOptions options) { go.BroadcastMessage(method, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { go.BroadcastMessage(method, value, options); }
		public void SendMessageUpwards(string method) { go.SendMessageUpwards(method); }
		public void SendMessageUpwards(string method, object value) { go.SendMessageUpwards(method, value); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { go.SendMessageUpwards(method, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { go.SendMessageUpwards(method, value, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, enabledCalled;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (!awoken || !go.activeInHierarchy) return;
				if (value) Engine.Enable(this); else Engine.Disable(this);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// Resume gives special handling only to WaitForSeconds, Coroutine and IEnumerator, so these
	/// two resume on the next frame after Update. Unity instead resumes them after the next
	/// FixedUpdate and at the end of the current frame.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Func<bool> wait;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		internal override void AfterClone() { coroutines = new List<Coroutine>(); invokes = new List<Engine.Invocation>(); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this };
			co.stack.Push(routine);
			coroutines.Add(co);
			Engine.Resume(co);
			return co;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			// A name with no matching method gives a null MethodInfo, so Call throws a
			// NullReferenceException. Unity instead logs that the coroutine could not be started.
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
			object r = Engine.Call(this, m, value);
			return r is IEnumerator e ? StartCoroutine(e) : null;
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; coroutines.Clear(); }

		/// <summary>
		/// Invoking a name the script lacks passes silently in this stub, because the frame's
		/// Dispatch finds no method and logs nothing. Unity logs an error that the method could not
		/// be called.
		/// </summary>
		public void Invoke(string methodName, float time) { invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 _localPosition, _localScale = new Vector3(1, 1, 1);
		Quaternion _localRotation = Quaternion.identity;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();


		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate(Vector3 eulers) { _localRotation = _localRotation * Quaternion.Euler(eulers); }
		public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
		}
	}

	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<string> buttons = new HashSet<string>(), before = new HashSet<string>(), keys = new HashSet<string>(), keysBefore = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Any button, axis or key name is accepted here, and an unknown axis reads 0. Unity throws
		/// for an axis or button that is not set up in its Input Manager, and for an unknown key
		/// name.
		/// </summary>
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttons.Contains(name) && !before.Contains(name); }
		public static bool GetButtonUp(string name) { return !buttons.Contains(name) && before.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetKeyDown(string name) { return keys.Contains(name) && !keysBefore.Contains(name); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static float dpi { get; internal set; }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool lockCursor;
		public static bool showCursor = true;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15,
		WP8Player = 20, WSAPlayerX86 = 21, WSAPlayerX64 = 22, WSAPlayerARM = 23
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int levelCount { get { return Engine.levels.Count; } }
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.levels.Count) Debug.LogError("Level " + index + " couldn't be loaded");
			else Engine.pendingLevel = index;
		}
		public static void LoadLevel(string name)
		{
			int i = Engine.levels.FindIndex(l => l.Key == name);
			if (i < 0) Debug.LogError("Level '" + name + "' couldn't be loaded");
			else Engine.pendingLevel = i;
		}
		/// <summary>
		/// Only sets Host.quit, and frames keep stepping until the host checks it, unlike a Unity
		/// player, which closes.
		/// </summary>
		public static void Quit() { Host.quit = true; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Does nothing, so the values live in the dictionary above only for the life of the
		/// process. Unity writes the prefs to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		/// <summary>
		/// Never returns null in this stub: a path with no .xml or .txt file still gives a new 1x1
		/// Texture2D named after the path. Unity returns null when no asset is found.
		/// </summary>
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = System.IO.Path.Combine(Host.resourcesFolder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = System.IO.Path.GetFileName(path) };
			}
			return new Texture2D(1, 1) { name = path.Substring(path.LastIndexOf('/') + 1) };
		}
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go only into Host.log, and errors also into Host.errors. Unity writes them to
		/// its console and log file.
		/// </summary>
		public static void Log(object message) { Host.log.Add(Convert.ToString(message)); }
		public static void LogError(object message) { Host.log.Add("Error: " + message); Host.errors.Add(Convert.ToString(message)); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// The host's part: what the Unity player does around the scripts. One world per process.
	public static class Host
	{
		public static float frameLength = 0.02f;
		public static bool quit;
		public static readonly List<string> log = new List<string>(), errors = new List<string>();
		public static string resourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		/// No objects, no levels, prefs cleared, time 0, no input.
		public static void Reset()
		{
			foreach (GameObject g in Engine.objects.ToList()) Engine.DestroyNow(g);
			Engine.objects.Clear(); Engine.destroys.Clear(); Engine.levels.Clear(); Engine.pendingLevel = -1;
			PlayerPrefs.DeleteAll();
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			Input.buttons.Clear(); Input.before.Clear(); Input.keys.Clear(); Input.keysBefore.Clear(); Input.axes.Clear();
			Input.touches = new Touch[0]; Input.mousePosition = Vector3.zero;
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			quit = false; log.Clear(); errors.Clear();
			Screen.orientation = ScreenOrientation.LandscapeLeft; Screen.sleepTimeout = SleepTimeout.SystemSetting; Screen.lockCursor = false; Screen.showCursor = true;
			Physics.Reset(); QualitySettings.Reset(); RenderSettings.Reset(); AudioListener.Reset(); GUI.Reset(); Random.Reset();
		}

		public static void SetScreen(int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

		/// Levels in build order: a name and the action that builds the scene's objects.
		public static void RegisterLevel(string name, Action build) { Engine.levels.Add(new KeyValuePair<string, Action>(name, build)); }

		/// Loads a level at once (as the player does at start): the world is cleared and the level built.
		public static void StartLevel(int index) { Engine.pendingLevel = index; Engine.LoadPending(); }
		public static void StartLevel(string name) { Application.LoadLevel(name); Engine.LoadPending(); }

		/// Creates objects as a scene does: Awake runs once the action has set every field.
		public static void Build(Action build)
		{
			bool was = Engine.building;
			Engine.building = true;
			try { build(); }
			finally { Engine.building = was; }
			if (!was) foreach (GameObject g in Engine.objects.ToList()) if (g.transform.parent == null) Engine.AwakeTree(g);
		}

		/// Takes a root object and its children out of the scene, as a prefab asset: no callbacks,
		/// no physics, not found; Instantiate copies it into the scene.
		public static GameObject Prefab(GameObject root)
		{
			foreach (GameObject g in Engine.Tree(root)) Engine.objects.Remove(g);
			return root;
		}

		public static void SetButton(string name, bool down) { if (down) Input.buttons.Add(name); else Input.buttons.Remove(name); }
		public static void SetKey(string name, bool down) { if (down) Input.keys.Add(name); else Input.keys.Remove(name); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		/// Presses Fire1 at a point for one frame and releases it the next.
		public static void Click(float x, float y)
		{
			SetMouse(x, y);
			SetButton("Fire1", true); Step();
			SetButton("Fire1", false); Step();
		}

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(); }
		public static void StepSeconds(float seconds) { Step((int)Math.Ceiling(seconds / frameLength)); }
	}

	/// The engine's inner workings, shared by the stand-in's files.
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static int pendingLevel = -1;
		internal static bool building;

		internal class Invocation { internal string method; internal float at, repeat; }

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToList();
		}
		static IEnumerable<MonoBehaviour> Scripts() { return Live<MonoBehaviour>(); }
		// Not turned off, destroyed or deactivated earlier in this frame.
		static bool Running(MonoBehaviour mb) { return mb.enabled && mb.started && !mb.destroyed && mb.go.activeInHierarchy; }

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			foreach (Transform c in root.transform.children.ToList()) list.AddRange(Tree(c.gameObject));
			return list;
		}
		internal static Component[] Typed(IEnumerable<Component> items, Type type)
		{
			Component[] list = items.ToArray();
			Component[] result = (Component[])Array.CreateInstance(type, list.Length);
			Array.Copy(list, result, list.Length);
			return result;
		}
		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		// ---- lifecycle ----
		internal static void AwakeTree(GameObject root)
		{
			foreach (GameObject g in Tree(root))
				if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) Wake(c);
		}
		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (c.destroyed || !c.go.activeInHierarchy) return;
			if (b == null) return;
			if (!b.awoken) { b.awoken = true; Dispatch(b, "Awake", null); if (b is AudioSource a && a.playOnAwake && a.clip != null) a.Play(); }
			if (b.enabled && !b.enabledCalled && !c.destroyed && c.go.activeInHierarchy) Enable(b);
		}
		internal static void Enable(Behaviour b) { b.enabledCalled = true; Dispatch(b, "OnEnable", null); }
		internal static void Disable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (b.enabledCalled) { b.enabledCalled = false; Dispatch(b, "OnDisable", null); }
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, withValue), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
				m = all.FirstOrDefault(x => x.GetParameters().Length == (withValue ? 1 : 0)) ?? all.FirstOrDefault();
			}
			return methods[(type, name, withValue)] = m;
		}
		internal static object Call(MonoBehaviour target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[0];
			if (ps.Length == 1)
			{
				Type p = ps[0].ParameterType;
				object v = value;
				if (v == null) v = p.IsValueType ? Activator.CreateInstance(p) : null;
				else if (!p.IsInstanceOfType(v) && v is IConvertible && typeof(IConvertible).IsAssignableFrom(p)) v = Convert.ChangeType(v, p);
				args = new[] { v };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
		/// Calls an engine callback (or a message) on one script; coroutine methods are started.
		static bool Dispatch(MonoBehaviour mb, string method, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, value != null);
			if (m == null || mb.destroyed) return m != null;
			object r = Call(mb, m, value);
			if (r is IEnumerator e) mb.StartCoroutine(e);
			return true;
		}
		internal static void Dispatch(Behaviour b, string method, object value) { if (b is MonoBehaviour mb) Dispatch(mb, method, value); }
		internal static void Dispatch(GameObject go, string method, object value)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Dispatch(mb, method, value);
		}
		internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets.ToList())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
						received |= Dispatch(mb, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// ---- coroutines ----
		internal static void Resume(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; break; }
				if (co.wait != null && !co.wait()) return;
				co.wait = null;
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext())
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w) { float until = Time.time + w.seconds; co.wait = () => Time.time >= until; return; }
				if (y is Coroutine c) { co.wait = () => c.done; if (!c.done) return; continue; }
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				int frame = Time.frameCount;
				co.wait = () => Time.frameCount > frame;
				return;
			}
			co.owner.coroutines.Remove(co);
		}

		// ---- objects ----
		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject g)
			{
				foreach (GameObject t in Tree(g)) { foreach (Component c in t.components.ToArray()) DestroyNow(c); t.destroyed = true; objects.Remove(t); }
				Transform p = g.transform.parent;
				if (p != null) p.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				if (c.go.activeInHierarchy) Disable(c);
				if (c is MonoBehaviour m) m.StopAllCoroutines();
				c.destroyed = true;
				if (c is Transform) return;
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static GameObject Clone(GameObject src, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			GameObject root = CloneTree(src, null, map, copies);
			root.name = src.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (Component c in copies)
			{
				for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object uo && map.TryGetValue(uo, out Object mapped)) f.SetValue(c, mapped);
						else if (v is Object[] arr && !f.IsInitOnly)
						{
							Object[] copy = (Object[])arr.Clone();
							for (int i = 0; i < copy.Length; i++) if (copy[i] is Object e && map.TryGetValue(e, out Object me)) copy[i] = me;
							f.SetValue(c, copy);
						}
					}
				c.AfterClone();
			}
			if (!building && root.activeInHierarchy) AwakeTree(root);
			return root;
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			map[src] = g;
			Transform t = g.transform;
			map[src.transform] = t;
			if (parent != null) t.parent = parent;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			foreach (Component c in src.components.Skip(1).Where(x => !x.destroyed).ToList())
			{
				// MemberwiseClone copies every field, private and unserialized ones included, and
				// the copy shares reference fields such as lists. Unity's Instantiate copies only
				// serialized fields and gives the copy its own lists.
				Component copy = (Component)c.Copy();
				if (copy is Behaviour b) { b.awoken = false; b.enabledCalled = false; }
				if (copy is MonoBehaviour m) m.started = false;
				g.Attach(copy);
				map[c] = copy;
				copies.Add(copy);
			}
			foreach (Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, t, map, copies);
			return g;
		}

		// ---- the frame ----
		internal static void Frame()
		{
			Time.deltaTime = Host.frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			foreach (MonoBehaviour mb in Scripts())
				if (mb.enabled && !mb.started && mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) { mb.started = true; Dispatch(mb, "Start", null); }
			// FixedUpdate and the physics step run exactly once per frame here, and only while
			// deltaTime is above 0. Unity runs them zero or more times a frame on its own fixed
			// timestep.
			if (Time.deltaTime > 0)
			{
				foreach (MonoBehaviour mb in Scripts()) if (Running(mb)) Dispatch(mb, "FixedUpdate", null);
				Physics.Simulate(Time.deltaTime);
			}
			foreach (MonoBehaviour mb in Scripts()) if (Running(mb)) Dispatch(mb, "Update", null);
			// Animators update every frame, paused (deltaTime 0) too.
			foreach (Animator a in Live<Animator>()) if (a.enabled) foreach (MonoBehaviour mb in a.go.components.OfType<MonoBehaviour>().ToList()) if (Running(mb)) Dispatch(mb, "OnAnimatorMove", null);
			foreach (MonoBehaviour mb in Scripts())
			{
				foreach (Invocation inv in mb.invokes.ToList())
				{
					if (mb.destroyed || Time.time < inv.at || !mb.invokes.Contains(inv)) continue;
					if (inv.repeat < 0) mb.invokes.Remove(inv); else inv.at += Math.Max(inv.repeat, 0.0001f);
					Dispatch(mb, inv.method, null);
				}
				foreach (Coroutine co in mb.coroutines.ToList()) Resume(co);
			}
			foreach (MonoBehaviour mb in Scripts()) if (Running(mb)) Dispatch(mb, "LateUpdate", null);
			foreach (Renderer r in Live<Renderer>())
				if (r.isVisible != r.wasVisible) { r.wasVisible = !r.wasVisible; Dispatch(r.go, r.wasVisible ? "OnBecameVisible" : "OnBecameInvisible", null); }
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Scripts()) if (Running(mb)) Dispatch(mb, "OnGUI", null);

			foreach (KeyValuePair<float, Object> d in destroys.ToList())
				if (d.Key <= Time.time) { destroys.Remove(d); DestroyNow(d.Value); }
			LoadPending();

			Input.before = new HashSet<string>(Input.buttons);
			Input.keysBefore = new HashSet<string>(Input.keys);
		}

		internal static void LoadPending()
		{
			if (pendingLevel < 0) return;
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject g in objects.ToList()) if (g.transform.parent == null) DestroyNow(g);
			destroys.Clear();
			Physics.Reset();
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].Key;
			Host.Build(levels[index].Value);
		}
	}
}
