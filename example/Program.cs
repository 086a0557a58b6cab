// The start: sets a screen and a platform, registers the levels, loads level 0 and steps frames.
// Clicks come from the arguments, else from standard input, one a line: "x,y" in pixels (origin
// bottom left) or the name of an active GUITexture (its centre is clicked). Each time the screen
// changes it prints the level and the active GUITextures with their textures.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	static string shown = "";

	public static void Main(string[] args)
	{
		Host.Reset();
		Host.SetScreen(1280, 720, 160);
		Host.SetPlatform(RuntimePlatform.WindowsPlayer);
		Scenes.Register();
		Host.StartLevel(0);
		Run();
		IEnumerable<string> clicks = args.Length > 0 ? args : ReadLines();
		foreach (string click in clicks)
		{
			if (Host.quit) break;
			Vector2? point = Target(click.Trim());
			if (point == null) { Console.WriteLine("no such point or button: " + click); continue; }
			Host.Click(point.Value.x, point.Value.y);
			Run();
		}
	}

	static IEnumerable<string> ReadLines()
	{
		string line;
		while ((line = Console.ReadLine()) != null) if (line.Trim().Length > 0) yield return line;
	}

	static Vector2? Target(string click)
	{
		string[] xy = click.Split(',');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], out x) && float.TryParse(xy[1], out y)) return new Vector2(x, y);
		GUITexture gui = Visible().FirstOrDefault(g => g.name == click);
		if (gui == null) return null;
		Rect r = gui.pixelInset;
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	static IEnumerable<GUITexture> Visible() { return UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>(); }

	/// Steps a few frames and prints the screen whenever it changes.
	static void Run()
	{
		for (int i = 0; i < 10; i++)
		{
			Host.Step();
			string screen = "level " + Application.loadedLevel + " (" + Application.loadedLevelName + ")\n" + string.Join("\n",
				Visible().Select(g => "  " + g.name + ": " + (g.texture != null ? g.texture.name : "-")));
			if (screen != shown) Console.WriteLine(shown = screen);
		}
		if (Host.quit) Console.WriteLine("quit");
	}
}
