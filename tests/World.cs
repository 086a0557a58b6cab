using System;
using System.Linq;
using UnityEngine;

// Small helpers the tests share to build scenes in code, as the inspector would have set them.
public static class World
{
	/// A fresh world: no objects, prefs cleared, a 1280x720 screen at 160 dpi, the given platform.
	public static void Reset(RuntimePlatform platform = RuntimePlatform.Android)
	{
		Host.Reset();
		Host.SetScreen(1280, 720, 160);
		Host.SetPlatform(platform);
	}

	/// A GameObject under `parent` (if any) with the given components, returning the first of them.
	public static T Add<T>(string name, Transform parent = null, params Type[] more) where T : Component
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		T first = (T)g.AddComponent(typeof(T));
		foreach (Type t in more) g.AddComponent(t);
		return first;
	}

	public static T Find<T>(string name) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().First(c => c.name == name);
	}

	/// Clicks the centre of the named GUITexture and lets a few frames pass.
	public static void ClickOn(string name)
	{
		Rect r = Find<GUITexture>(name).pixelInset;
		Host.Click(r.x + r.width / 2, r.y + r.height / 2);
		Host.Step(3);
	}
}
