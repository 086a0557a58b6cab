using System;
using UnityEngine;
using Xunit;

// A game level as the player tests need it (DamageTests use it too): one root holding the ground,
// the player (walker, touchControll, body look, damage receiver, feet detector, camera with its
// look and the weapons), sceneControll, the HUD and the in-game menu.
static class PlayerLevel
{
	public static Transform root;
	public static readonly AudioClip concrete = AudioClip.Create("stepConcrete", 0.25f), metal = AudioClip.Create("stepMetal", 0.25f), water = AudioClip.Create("stepWater", 0.25f);

	/// Level 2 on that platform, with `more` adding the test's objects under the root; steps
	/// past the fade-in, so the HUD shows. The player stands at the origin facing +z.
	public static void Start(RuntimePlatform platform, Action<Transform> more = null)
	{
		World.Reset(platform);
		Scenes.Register(i => Build(more));
		Host.StartLevel(2);
		Host.StepSeconds(7);
	}

	public static Transform Empty(string name, Transform parent, Vector3 local)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = local;
		return t;
	}

	/// A trigger box (as the level's zones are) carrying T.
	public static T Zone<T>(Transform parent, Vector3 at, Vector3 size) where T : Component
	{
		BoxCollider box = World.Add<BoxCollider>(typeof(T).Name, parent);
		box.isTrigger = true;
		box.size = size;
		box.transform.position = at;
		return box.gameObject.AddComponent<T>();
	}

	static GUITexture Gui(string name, Transform parent, float x, float y)
	{
		GUITexture g = World.Add<GUITexture>(name, parent);
		g.pixelInset = new Rect(x, y, 64, 64);
		g.texture = new Texture2D(1, 1) { name = name };
		return g;
	}

	static void Build(Action<Transform> more)
	{
		root = new GameObject("level").transform;
		World.Add<BoxCollider>("ground", root).size = new Vector3(200, 1, 200);
		root.Find("ground").position = new Vector3(0, -0.5f, 0);

		GameObject player = new GameObject("player") { tag = "Player" };
		player.transform.parent = root;
		player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>();
		FPSWalkerTouch walker = player.AddComponent<FPSWalkerTouch>();
		walker.stepConcrete = concrete; walker.stepMetal = metal; walker.stepWater = water;
		touchControll tc = player.AddComponent<touchControll>();
		tc.fpsWalker = walker;
		tc.look1 = player.AddComponent<MouseLookTouch>();
		tc.look1.axes = RotationAxes.MouseX;
		playerDamageRecevier pdr = player.AddComponent<playerDamageRecevier>();
		pdr.hitPoints = pdr.origHitPoints = pdr.hitPointsMax = 100;
		pdr.hurtSounds = new[] { AudioClip.Create("hurt", 0.3f) };

		detectGrouded feet = World.Add<detectGrouded>("feet", player.transform, typeof(BoxCollider));
		feet.GetComponent<BoxCollider>().size = Vector3.one * 0.1f;
		feet.detectPoint = Empty("standPoint", player.transform, new Vector3(0, -0.95f, 0));
		feet.detectPointCrouch = Empty("crouchPoint", player.transform, new Vector3(0, -0.45f, 0));
		feet.transform.localPosition = feet.detectPoint.localPosition;

		Camera cam = World.Add<Camera>("camera", player.transform);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 0.7f, 0);
		tc.look2 = cam.gameObject.AddComponent<MouseLookTouch>();
		tc.look2.axes = RotationAxes.MouseY;
		weaponManager wm = World.Add<weaponManager>("weapons", cam.transform);
		wm.cameraPlayer = cam;
		wm.range = 2;
		wm.weaponsList = new int[7];
		wm.weapons = new GameObject[7];
		for (int i = 0; i < 7; i++) wm.weapons[i] = Empty("weapon" + i, wm.transform, Vector3.zero).gameObject;
		pdr.mainCamera = cam.gameObject;
		GameObject deathCam = new GameObject("deathCamera");   // the prefab
		deathCam.AddComponent<Camera>();
		pdr.deathCamera = deathCam.AddComponent<deathCamera>().gameObject;

		sceneControll sc = World.Add<sceneControll>("sceneControll", root);
		sc.cameraMain = cam;
		sc.playerPrefab = player.transform;
		sc.pointToSpawPlayer = new[] { Empty("spawn", root, new Vector3(0, 1, 0)) };
		sc.shootHitsList = new[] { new GameObject("blood"), new GameObject("concrete") };
		sc.shootHitSelected = sc.shootHitsList[1];

		Transform hud = Empty("hud", root, Vector3.zero);
		tc.guiFireButton = Gui("fireButton", hud, 1100, 100);
		tc.guiZoomButton = Gui("zoomButton", hud, 1100, 200);
		tc.guiReloadButton = Gui("reloadButton", hud, 1000, 100);
		tc.guiWeaponsButton = Gui("weaponsButton", hud, 1100, 600);
		crouchButtonPosition crouch = World.Add<crouchButtonPosition>("crouchButton", hud, typeof(GUITexture));
		crouch.guiCrouchButton = tc.guiCrouchButton = crouch.GetComponent<GUITexture>();
		crouch.crouchTexture = new Texture2D(1, 1) { name = "crouch" };
		crouch.stayTexture = new Texture2D(1, 1) { name = "stay" };
		healthBarIcon bar = World.Add<healthBarIcon>("healthBar", hud);
		bar.guiTextureObjectFor = Gui("healthFor", hud, 0, 0);
		bar.guiTextureObjectBack = Gui("healthBack", hud, 0, 0);
		bar.pauseButton = Gui("pauseButton", hud, 0, 0);
		World.Add<bloodyScreen>("bloodyScreen", hud).bloodyGUI = Gui("blood", hud, 0, 0);
		World.Add<crossHairPosition>("crossHair", hud).guiCrossHair = Gui("crossHairTexture", hud, 0, 0);
		hudWeaponsNumbers numbers = World.Add<hudWeaponsNumbers>("numbers", hud);
		numbers.numbers = new Texture[12];
		for (int i = 0; i < 12; i++) numbers.numbers[i] = new Texture2D(1, 1) { name = "n" + i };
		numbers.number1 = Gui("number1", hud, 0, 0); numbers.number2 = Gui("number2", hud, 0, 0); numbers.number3 = Gui("number3", hud, 0, 0);
		numbers.number4 = Gui("number4", hud, 0, 0); numbers.number5 = Gui("number5", hud, 0, 0); numbers.number6 = Gui("number6", hud, 0, 0);

		ingameMenu menu = World.Add<ingameMenu>("ingameMenu", hud);
		menu.allGUI = new GUITexture[3];
		string[] names = { "continueIngame", "mainMenu", "goToMainMenu" };
		for (int i = 0; i < 3; i++)
		{
			menu.allGUI[i] = Gui(names[i], menu.transform, 0, 0);
			menu.allGUI[i].gameObject.AddComponent<buttonProperties>();
		}
		menu.pauseButtonGUItextrure = bar.pauseButton;
		menu.fadeGUI = Gui("fade", hud, 0, 0);
		menu.menuFadeTexture = Gui("menuFade", hud, 0, 0);

		if (more != null) more(root);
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
}

// J6: the player's walk, look, jump, crouch and footsteps from a level's start.
public class PlayerTests
{
	static Transform Player { get { return FPSWalkerTouch.fw.transform; } }

	[Fact]
	public void TheStickWalksTheRightHalfTurnsTheViewAndTheFloorChangesTheSteps()
	{
		PlayerLevel.Start(RuntimePlatform.Android, root =>
		{
			PlayerLevel.Zone<metalEnterFootStep>(root, new Vector3(2, 1, 8), new Vector3(4, 2, 4));
			PlayerLevel.Zone<waterEnterFootStep>(root, new Vector3(2, 1, 18), new Vector3(4, 2, 4));
		});
		AudioSource steps = FPSWalkerTouch.fw.stepAudioSource;

		// The thumb lands on the left half and slides right: the player strafes along +x.
		PlayerLevel.Finger(0, 200, 200, TouchPhase.Began);
		PlayerLevel.Finger(0, 260, 200, TouchPhase.Moved, 60, 0);
		PlayerLevel.Finger(0, 260, 200, TouchPhase.Stationary, frames: 24);
		PlayerLevel.Finger(0, 260, 200, TouchPhase.Ended);
		Host.Step(2);
		Vector3 p = Player.position;
		Assert.InRange(p.x, 1.9f, 2.1f);
		Assert.InRange(p.z, -0.01f, 0.01f);
		Host.Step(10);
		Assert.Equal(p, Player.position);
		Assert.Equal(PlayerLevel.concrete, steps.clip);

		// Up the screen walks forward, over metal, concrete and water.
		PlayerLevel.Finger(0, 200, 200, TouchPhase.Began);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Moved, 0, 60);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Stationary, frames: 99);   // z 8
		Assert.Equal(PlayerLevel.metal, steps.clip);
		Assert.True(steps.isPlaying);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Stationary, frames: 60);   // z 12.6
		Assert.Equal(PlayerLevel.concrete, steps.clip);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Stationary, frames: 70);   // z 18.2
		Assert.Equal(PlayerLevel.water, steps.clip);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Ended);
		Assert.InRange(Player.position.x, 1.9f, 2.1f);

		// A drag on the right half turns the body; a finger held still stops it; a drag up tilts
		// the camera up to its limit.
		PlayerLevel.Finger(1, 900, 360, TouchPhase.Began);
		PlayerLevel.Finger(1, 920, 360, TouchPhase.Moved, 20, 0, frames: 10);
		Assert.InRange(Player.eulerAngles.y, 89.9f, 90.1f);
		PlayerLevel.Finger(1, 920, 360, TouchPhase.Stationary, frames: 10);
		Assert.InRange(Player.eulerAngles.y, 89.9f, 90.1f);
		PlayerLevel.Finger(1, 920, 400, TouchPhase.Moved, 0, 40, frames: 10);
		Assert.InRange(Camera.main.transform.localEulerAngles.x, 299.9f, 300.1f);
		PlayerLevel.Finger(1, 920, 400, TouchPhase.Ended);
		Assert.InRange(Player.eulerAngles.y, 89.9f, 90.1f);

		// Forward now goes along +x.
		p = Player.position;
		PlayerLevel.Finger(0, 200, 200, TouchPhase.Began);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Moved, 0, 60, frames: 25);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Ended);
		Host.Step(2);
		Assert.InRange(Player.position.x - p.x, 1.9f, 2.1f);
		Assert.InRange(Player.position.z - p.z, -0.01f, 0.01f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ADoubleTapOrJumpJumpsOnlyFromTheGround()
	{
		foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.WindowsPlayer })
		{
			PlayerLevel.Start(platform);
			Action jump = platform == RuntimePlatform.Android
				? () => { PlayerLevel.Tap(300, 300); PlayerLevel.Tap(300, 300); }
				: () => { Host.SetButton("Jump", true); Host.Step(); Host.SetButton("Jump", false); Host.Step(); };
			Assert.True(FPSWalkerTouch.fw.grounded);
			jump();
			Host.Step(2);
			Assert.True(Player.position.y > 1.1f);

			// Near the top of the jump, in the air: no second jump.
			Host.Step(16);
			jump();
			Assert.False(FPSWalkerTouch.fw.grounded);
			Assert.InRange(Player.rigidbody.velocity.y, -1f, 1.5f);

			// Landed, it jumps again.
			Host.StepSeconds(1.5f);
			Assert.InRange(Player.position.y, 0.99f, 1.01f);
			jump();
			Host.Step(2);
			Assert.True(Player.position.y > 1.1f);
		}
		// Two taps 0.4 s apart are no double tap.
		PlayerLevel.Start(RuntimePlatform.Android);
		PlayerLevel.Tap(300, 300);
		Host.Step(20);
		PlayerLevel.Tap(300, 300);
		Host.Step(2);
		Assert.InRange(Player.position.y, 0.99f, 1.01f);
	}

	[Fact]
	public void TheCrouchButtonCrouchesAndStandsAndAForcedCrouchZoneHoldsThePlayerDown()
	{
		PlayerLevel.Start(RuntimePlatform.Android, root =>
			PlayerLevel.Zone<forceCrouch>(root, new Vector3(0, 1.5f, 6), new Vector3(4, 3, 4)).rg = true);
		FPSWalkerTouch walker = FPSWalkerTouch.fw;
		GUITexture button = crouchButtonPosition.cbp.guiCrouchButton;
		float x = button.pixelInset.center.x, y = button.pixelInset.center.y;

		PlayerLevel.Tap(x, y);
		Host.Step(30);
		Assert.True(walker.crouched);
		Assert.Equal("crouch", button.texture.name);
		Assert.InRange(Player.position.y, 0.49f, 0.51f);
		Assert.True(walker.grounded);
		PlayerLevel.Tap(x, y);
		Host.Step(30);
		Assert.False(walker.crouched);
		Assert.Equal("stay", button.texture.name);
		Assert.InRange(Player.position.y, 0.99f, 1.01f);
		Assert.True(walker.grounded);

		// Into the low zone: down, and the button cannot raise the player there; out: up.
		PlayerLevel.Finger(0, 200, 200, TouchPhase.Began);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Moved, 0, 60, frames: 75);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Ended);
		Host.Step(30);
		Assert.True(walker.crouched);
		Assert.InRange(Player.position.z, 5, 7);
		PlayerLevel.Tap(x, y);
		Host.Step(5);
		Assert.True(walker.crouched);
		Assert.Equal("crouch", button.texture.name);
		PlayerLevel.Finger(0, 200, 200, TouchPhase.Began);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Moved, 0, 60, frames: 50);
		PlayerLevel.Finger(0, 200, 260, TouchPhase.Ended);
		Host.Step(30);
		Assert.False(walker.crouched);
		Assert.InRange(Player.position.y, 0.99f, 1.01f);

		// On PC the Crouch button does the same.
		PlayerLevel.Start(RuntimePlatform.WindowsPlayer);
		Host.SetButton("Crouch", true);
		Host.Step(30);
		Assert.True(FPSWalkerTouch.fw.crouched);
		Assert.InRange(Player.position.y, 0.49f, 0.51f);
		Host.SetButton("Crouch", false);
		Host.Step();
		Host.SetButton("Crouch", true);
		Host.Step(30);
		Assert.False(FPSWalkerTouch.fw.crouched);
		Assert.InRange(Player.position.y, 0.99f, 1.01f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PausingStopsTheViewTurning()
	{
		PlayerLevel.Start(RuntimePlatform.Android);
		Action escape = () => { Host.SetButton("Escape", true); Host.Step(); Host.SetButton("Escape", false); Host.Step(); };
		escape();
		Assert.Equal(0, Time.timeScale);
		PlayerLevel.Finger(1, 900, 360, TouchPhase.Began);
		PlayerLevel.Finger(1, 920, 380, TouchPhase.Moved, 20, 20, frames: 5);
		PlayerLevel.Finger(1, 920, 380, TouchPhase.Ended);
		Assert.Equal(0f, Player.eulerAngles.y);
		Assert.Equal(0f, Camera.main.transform.localEulerAngles.x);
		escape();
		PlayerLevel.Finger(1, 900, 360, TouchPhase.Began);
		PlayerLevel.Finger(1, 920, 360, TouchPhase.Moved, 20, 0, frames: 5);
		PlayerLevel.Finger(1, 920, 360, TouchPhase.Ended);
		Assert.InRange(Player.eulerAngles.y, 44.9f, 45.1f);

		// On PC the axes walk and the mouse turns, until the pause.
		PlayerLevel.Start(RuntimePlatform.WindowsPlayer);
		Host.SetAxis("Vertical", 1);
		Host.SetAxis("Horizontal", 1);
		Host.StepSeconds(1);
		Assert.InRange(Player.position.x, 2.5f, 3f);
		Assert.InRange(Player.position.z, 2.5f, 3f);
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Horizontal", 0);
		Host.SetAxis("Mouse X", 2);
		Host.SetAxis("Mouse Y", -2);
		Host.Step(5);
		Assert.InRange(Player.eulerAngles.y, 44.9f, 45.1f);
		Assert.InRange(Camera.main.transform.localEulerAngles.x, 44.9f, 45.1f);
		escape();
		float yaw = Player.eulerAngles.y;
		Host.Step(5);
		Assert.Equal(yaw, Player.eulerAngles.y);
		Assert.Empty(Host.errors);
	}
}
