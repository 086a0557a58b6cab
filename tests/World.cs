using System;
using System.Linq;
using UnityEngine;

// Small helpers the tests share to build scenes in code, as the inspector would have set them,
// and to play them. Each test file keeps its own builder and composes these pieces.
public static class World
{
	/// A fresh world: no objects, prefs cleared, a 1280x720 screen at 160 dpi, the given platform.
	public static void Reset(RuntimePlatform platform = RuntimePlatform.Android)
	{
		Host.Reset();
		Host.SetScreen(1280, 720, 160);
		Host.SetPlatform(platform);
	}

	/// Registers `level` as the builder of the game levels, starts level `index`, lets `seconds` pass.
	public static void Play(int index, Action<int> level, float seconds)
	{
		Scenes.Register(level);
		Host.StartLevel(index);
		Host.StepSeconds(seconds);
	}

	/// The weapons a checkpoint saves (weaponManager.fcSaveState(" ")): those owned and the one held.
	public static void SavedWeapons(int held, params int[] owned)
	{
		int[] list = new int[7];
		foreach (int slot in owned) list[slot] = 1;
		PlayerPrefsX.SetIntArray(" weaponsList", list);
		PlayerPrefs.SetInt("lastPlayerWeapon ", held);
	}

	/// Opens the main menu (level 1) and clicks the named buttons in turn.
	public static void MainMenu(params string[] clicks)
	{
		Host.StartLevel(1);
		Host.Step(2);
		foreach (string button in clicks) ClickOn(button);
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

	/// A GameObject under `parent` at the world position `at`, with the given components.
	public static GameObject Obj(string name, Transform parent, Vector3 at, params Type[] types)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = at;
		foreach (Type t in types) g.AddComponent(t);
		return g;
	}

	/// An empty child at the local position `at`.
	public static Transform Empty(string name, Transform parent, Vector3 at = default(Vector3))
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = at;
		return t;
	}

	/// A waypoint container under `parent` with a point at each of `points`.
	public static Transform Points(string name, Transform parent, params Vector3[] points)
	{
		Transform c = Empty(name, parent);
		foreach (Vector3 p in points) Obj("point", c, p);
		return c;
	}

	/// A trigger box of `size` at `at` carrying the script T.
	public static T Trigger<T>(string name, Transform parent, Vector3 at, Vector3 size) where T : Component
	{
		BoxCollider box = Obj(name, parent, at, typeof(BoxCollider)).GetComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return box.gameObject.AddComponent<T>();
	}

	/// A pickup tagged Item: a kinematic trigger (its reach) carrying T, and under it the mesh the
	/// player sees.
	public static T Item<T>(string name, Transform parent, Vector3 at, Vector3 size) where T : Component
	{
		T pick = Trigger<T>(name, parent, at, size);
		pick.tag = "Item";
		pick.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		Obj(name + "Mesh", pick.transform, at, typeof(MeshRenderer), typeof(BoxCollider)).GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
		return pick;
	}

	/// A health pack (addHealth) whose mesh hides once it is taken.
	public static addHealth HealthPack(Transform parent, Vector3 at, Vector3 size)
	{
		addHealth pack = Item<addHealth>("healthPack", parent, at, size);
		pack.pickSound = Clip("pick");
		pack.entityObject = pack.transform.GetChild(0).gameObject;
		return pack;
	}

	/// A crate the player and blasts can push (rigidBodyObject, no impact sounds).
	public static rigidBodyObject Crate(Transform parent, Vector3 at)
	{
		rigidBodyObject c = Obj("crate", parent, at, typeof(Rigidbody), typeof(BoxCollider), typeof(rigidBodyObject)).GetComponent<rigidBodyObject>();
		c.impactSounds = new AudioClip[0];
		return c;
	}

	public static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	/// `count` textures named prefix0, prefix1...
	public static Texture2D[] Textures(string prefix, int count) { return Enumerable.Range(0, count).Select(i => Tex(prefix + i)).ToArray(); }

	public static AudioClip Clip(string name, float length = 0.5f) { return AudioClip.Create(name, length); }

	/// The player under `root` at `at`, tagged Player, with a Rigidbody, a CapsuleCollider and
	/// `more`; returns its camera, tagged MainCamera, `eye` above it.
	public static Camera Player(Transform root, Vector3 at, float eye, params Type[] more)
	{
		GameObject p = Obj("player", root, at, new[] { typeof(Rigidbody), typeof(CapsuleCollider) }.Concat(more).ToArray());
		p.tag = "Player";
		Camera cam = Obj("camera", p.transform, at + new Vector3(0, eye, 0), typeof(Camera)).GetComponent<Camera>();
		cam.tag = "MainCamera";
		return cam;
	}

	/// weaponManager on the camera's child, aiming from it, its seven weapon slots empty objects
	/// named as the weapons, none owned.
	public static weaponManager Weapons(Camera cam)
	{
		Vector3 at = cam.transform.position;
		weaponManager wm = Obj("weapons", cam.transform, at, typeof(weaponManager)).GetComponent<weaponManager>();
		wm.cameraPlayer = cam;
		wm.weaponsList = new int[7];
		string[] names = { "hands", "crowbar", "ak47", "grenade", "bomb", "cz75", "shotgun" };
		wm.weapons = names.Select(n => Obj(n, wm.transform, at)).ToArray();
		return wm;
	}

	/// The ammo digits: hudWeaponsNumbers, its textures digit0..digit11 (11 blank) and its six
	/// GUITextures number1..number6.
	public static hudWeaponsNumbers Digits(Transform parent)
	{
		hudWeaponsNumbers hud = Add<hudWeaponsNumbers>("ammoDigits", parent);
		hud.numbers = Textures("digit", 12);
		GUITexture[] n = Enumerable.Range(1, 6).Select(i => Add<GUITexture>("number" + i, hud.transform)).ToArray();
		hud.number1 = n[0]; hud.number2 = n[1]; hud.number3 = n[2];
		hud.number4 = n[3]; hud.number5 = n[4]; hud.number6 = n[5];
		return hud;
	}

	/// The weapon icon GUITexture with weasponsHUD and its icons icon0..icon6.
	public static weasponsHUD Icon(Transform parent)
	{
		weasponsHUD icon = Add<GUITexture>("weaponIcon", parent, typeof(weasponsHUD)).GetComponent<weasponsHUD>();
		icon.weaponsIcons = Textures("icon", 7);
		return icon;
	}

	/// The player's damage receiver at full health (100 of 100) with a hurt sound, and the cameras
	/// it switches between: the main one and, at death, a copy of the death camera prefab.
	public static void FullHealth(playerDamageRecevier pdr, Camera cam)
	{
		pdr.hitPoints = pdr.origHitPoints = pdr.hitPointsMax = 100;
		pdr.hurtSounds = new[] { Clip("hurt") };
		pdr.mainCamera = cam.gameObject;
		pdr.deathCamera = Host.Prefab(Obj("deathCamera", null, Vector3.zero, typeof(Camera), typeof(deathCamera)));
	}

	/// The health bar: healthBarIcon with its front and back GUITextures and the pause button
	/// (under it, unless given).
	public static healthBarIcon HealthBar(Transform parent, GUITexture pause = null)
	{
		healthBarIcon bar = Add<healthBarIcon>("healthBar", parent);
		bar.guiTextureObjectFor = Add<GUITexture>("healthFor", bar.transform);
		bar.guiTextureObjectBack = Add<GUITexture>("healthBack", bar.transform);
		bar.pauseButton = pause ?? Add<GUITexture>("pauseButton", bar.transform);
		return bar;
	}

	/// The blood GUITexture with its bloodyScreen.
	public static bloodyScreen Blood(Transform parent)
	{
		GUITexture blood = Add<GUITexture>("blood", parent, typeof(bloodyScreen));
		bloodyScreen b = blood.GetComponent<bloodyScreen>();
		b.bloodyGUI = blood;
		return b;
	}

	/// The in-game menu: ingameMenu with its three buttons, the pause button and the fades.
	public static ingameMenu Menu(Transform parent, GUITexture pause)
	{
		ingameMenu menu = Add<ingameMenu>("ingameMenu", parent);
		menu.allGUI = new[] { "continueIngame", "mainMenu", "goToMainMenu" }.Select(n => Add<GUITexture>(n, menu.transform, typeof(buttonProperties))).ToArray();
		menu.pauseButtonGUItextrure = pause;
		menu.fadeGUI = Add<GUITexture>("fade", parent);
		menu.menuFadeTexture = Add<GUITexture>("menuFade", parent);
		return menu;
	}

	/// A ground 200 x 200 whose top is at y 0.
	public static void Ground(Transform root)
	{
		Obj("ground", root, new Vector3(0, -0.5f, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
	}

	/// sceneControll with the camera, the player and its spawn points spawn0, spawn1... at `spawns`.
	public static sceneControll Control(Transform parent, Camera cam, Transform player, params Vector3[] spawns)
	{
		sceneControll sc = Add<sceneControll>("sceneControll", parent);
		sc.cameraMain = cam;
		sc.playerPrefab = player;
		sc.pointToSpawPlayer = spawns.Select((at, i) => Obj("spawn" + i, parent, at).transform).ToArray();
		return sc;
	}

	/// The hit effects sceneControll hands the weapons: prefabs named as the surfaces, the second selected.
	public static void Hits(sceneControll sc, params string[] surfaces)
	{
		sc.shootHitsList = surfaces.Select(n => Host.Prefab(new GameObject(n))).ToArray();
		sc.shootHitSelected = sc.shootHitsList[1];
	}

	/// The subtitle and save-notice GUITexts with subtitlesManager, and textReader with its 29 dialogues.
	public static subtitlesManager Subtitles(Transform parent)
	{
		subtitlesManager sm = Add<subtitlesManager>("subtitlesManager", parent);
		sm.textGUI = Add<GUIText>("subtitle", sm.transform);
		sm.gameSaveInfo = Add<GUIText>("gameSaveInfo", sm.transform);
		Add<textReader>("textReader", parent).dialogues = Enumerable.Range(0, 29).Select(i => new dialogueClass()).ToArray();
		return sm;
	}

	public static T Find<T>(string name) where T : Component
	{
		return All<T>().First(c => c.name == name);
	}

	public static T[] All<T>() where T : Component { return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T)); }

	/// The copies of the prefab named `name` in the scene.
	public static GameObject[] Clones(string name) { return All<Transform>().Where(t => t.name == name + "(Clone)").Select(t => t.gameObject).ToArray(); }

	/// The name of the texture the named GUITexture shows.
	public static string Texture(string gui) { return Find<GUITexture>(gui).texture.name; }

	/// Clicks the centre of the named GUITexture and lets a few frames pass.
	public static void ClickOn(string name) { ClickIn(Find<GUITexture>(name).pixelInset); }

	public static void ClickIn(Rect r)
	{
		Host.Click(r.x + r.width / 2, r.y + r.height / 2);
		Host.Step(3);
	}

	/// Holds the button down for a frame, then lets `frames` frames pass.
	public static void Press(string button, int frames = 1)
	{
		Host.SetButton(button, true); Host.Step();
		Host.SetButton(button, false); Host.Step(frames);
	}

	/// One touch for `frames` frames; an ended touch is lifted after its frame.
	public static void Finger(int id, float x, float y, TouchPhase phase, float dx = 0, float dy = 0, int frames = 1)
	{
		Host.SetTouches(new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), deltaTime = Host.frameLength, phase = phase });
		Host.Step(frames);
		if (phase == TouchPhase.Ended) Host.SetTouches();
	}

	public static void Tap(float x, float y)
	{
		Finger(0, x, y, TouchPhase.Began);
		Finger(0, x, y, TouchPhase.Ended);
	}

	/// A finger put down at (x, y), moved by (dx, dy) and held there `frames` frames, then lifted.
	public static void Drag(int id, float x, float y, float dx, float dy, int frames = 1)
	{
		Finger(id, x, y, TouchPhase.Began);
		Finger(id, x + dx, y + dy, TouchPhase.Moved, dx, dy, frames);
		Finger(id, x + dx, y + dy, TouchPhase.Ended);
	}

	/// A tap on the centre of a GUITexture.
	public static void Tap(GUITexture g) { Tap(g.pixelInset.center.x, g.pixelInset.center.y); }

	/// The player (named "player") steps to (x, y, z) and a few frames pass.
	public static void WalkTo(float x, float z, float y = 1)
	{
		Find<Rigidbody>("player").transform.position = new Vector3(x, y, z);
		Host.Step(3);
	}
}
