using System;
using UnityEngine;
using Xunit;

// A game level as the player tests need it (DamageTests use it too): one root holding the ground,
// the player (walker, touchControll, body look, damage receiver, feet detector, camera with its
// look and the weapons), sceneControll, the HUD and the in-game menu.
static class PlayerLevel
{
	public static Transform root;
	public static readonly AudioClip concrete = World.Clip("stepConcrete", 0.25f), metal = World.Clip("stepMetal", 0.25f), water = World.Clip("stepWater", 0.25f);

	/// Level 2 on that platform, with `more` adding the test's objects under the root; steps
	/// past the fade-in, so the HUD shows. The player stands at the origin facing +z.
	public static void Start(RuntimePlatform platform, Action<Transform> more = null)
	{
		World.Reset(platform);
		World.Play(2, i => Build(more), 7);
	}

	static GUITexture Gui(string name, Transform parent, float x, float y)
	{
		GUITexture g = World.Add<GUITexture>(name, parent);
		g.pixelInset = new Rect(x, y, 64, 64);
		g.texture = World.Tex(name);
		return g;
	}

	static void Build(Action<Transform> more)
	{
		root = new GameObject("level").transform;
		World.Ground(root);
		Camera cam = World.Player(root, Vector3.zero, 0.7f, typeof(FPSWalkerTouch), typeof(touchControll), typeof(MouseLookTouch), typeof(playerDamageRecevier));
		Transform player = cam.transform.parent;
		FPSWalkerTouch walker = player.GetComponent<FPSWalkerTouch>();
		walker.stepConcrete = concrete; walker.stepMetal = metal; walker.stepWater = water;
		touchControll tc = player.GetComponent<touchControll>();
		tc.fpsWalker = walker;
		tc.look1 = player.GetComponent<MouseLookTouch>();
		tc.look1.axes = RotationAxes.MouseX;
		World.FullHealth(player.GetComponent<playerDamageRecevier>(), cam);

		detectGrouded feet = World.Add<detectGrouded>("feet", player, typeof(BoxCollider));
		feet.GetComponent<BoxCollider>().size = Vector3.one * 0.1f;
		feet.detectPoint = World.Empty("standPoint", player, new Vector3(0, -0.95f, 0));
		feet.detectPointCrouch = World.Empty("crouchPoint", player, new Vector3(0, -0.45f, 0));
		feet.transform.localPosition = feet.detectPoint.localPosition;

		tc.look2 = cam.gameObject.AddComponent<MouseLookTouch>();
		tc.look2.axes = RotationAxes.MouseY;
		World.Weapons(cam).range = 2;
		World.Hits(World.Control(root, cam, player, Vector3.up), "blood", "concrete");

		Transform hud = World.Empty("hud", root);
		tc.guiFireButton = Gui("fireButton", hud, 1100, 100);
		tc.guiZoomButton = Gui("zoomButton", hud, 1100, 200);
		tc.guiReloadButton = Gui("reloadButton", hud, 1000, 100);
		tc.guiWeaponsButton = Gui("weaponsButton", hud, 1100, 600);
		crouchButtonPosition crouch = World.Add<crouchButtonPosition>("crouchButton", hud, typeof(GUITexture));
		crouch.guiCrouchButton = tc.guiCrouchButton = crouch.GetComponent<GUITexture>();
		crouch.crouchTexture = World.Tex("crouch");
		crouch.stayTexture = World.Tex("stay");
		healthBarIcon bar = World.HealthBar(hud);
		World.Blood(hud);
		World.Add<crossHairPosition>("crossHair", hud).guiCrossHair = Gui("crossHairTexture", hud, 0, 0);
		World.Digits(hud);
		World.Menu(hud, bar.pauseButton);
		if (more != null) more(root);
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
			World.Trigger<metalEnterFootStep>("metal", root, new Vector3(2, 1, 8), new Vector3(4, 2, 4));
			World.Trigger<waterEnterFootStep>("water", root, new Vector3(2, 1, 18), new Vector3(4, 2, 4));
		});
		AudioSource steps = FPSWalkerTouch.fw.stepAudioSource;

		// The thumb lands on the left half and slides right: the player strafes along +x.
		World.Finger(0, 200, 200, TouchPhase.Began);
		World.Finger(0, 260, 200, TouchPhase.Moved, 60, 0);
		World.Finger(0, 260, 200, TouchPhase.Stationary, frames: 24);
		World.Finger(0, 260, 200, TouchPhase.Ended);
		Host.Step(2);
		Vector3 p = Player.position;
		Assert.InRange(p.x, 1.9f, 2.1f);
		Assert.InRange(p.z, -0.01f, 0.01f);
		Host.Step(10);
		Assert.Equal(p, Player.position);
		Assert.Equal(PlayerLevel.concrete, steps.clip);

		// Up the screen walks forward, over metal, concrete and water.
		World.Finger(0, 200, 200, TouchPhase.Began);
		World.Finger(0, 200, 260, TouchPhase.Moved, 0, 60);
		World.Finger(0, 200, 260, TouchPhase.Stationary, frames: 99);   // z 8
		Assert.Equal(PlayerLevel.metal, steps.clip);
		Assert.True(steps.isPlaying);
		World.Finger(0, 200, 260, TouchPhase.Stationary, frames: 60);   // z 12.6
		Assert.Equal(PlayerLevel.concrete, steps.clip);
		World.Finger(0, 200, 260, TouchPhase.Stationary, frames: 70);   // z 18.2
		Assert.Equal(PlayerLevel.water, steps.clip);
		World.Finger(0, 200, 260, TouchPhase.Ended);
		Assert.InRange(Player.position.x, 1.9f, 2.1f);

		// A drag on the right half turns the body; a finger held still stops it; a drag up tilts
		// the camera up to its limit.
		World.Finger(1, 900, 360, TouchPhase.Began);
		World.Finger(1, 920, 360, TouchPhase.Moved, 20, 0, frames: 10);
		Assert.InRange(Player.eulerAngles.y, 89.9f, 90.1f);
		World.Finger(1, 920, 360, TouchPhase.Stationary, frames: 10);
		Assert.InRange(Player.eulerAngles.y, 89.9f, 90.1f);
		World.Finger(1, 920, 400, TouchPhase.Moved, 0, 40, frames: 10);
		Assert.InRange(Camera.main.transform.localEulerAngles.x, 299.9f, 300.1f);
		World.Finger(1, 920, 400, TouchPhase.Ended);
		Assert.InRange(Player.eulerAngles.y, 89.9f, 90.1f);

		// Forward now goes along +x.
		p = Player.position;
		World.Drag(0, 200, 200, 0, 60, 25);
		Host.Step(2);
		Assert.InRange(Player.position.x - p.x, 1.9f, 2.1f);
		Assert.InRange(Player.position.z - p.z, -0.01f, 0.01f);

		// A second finger landing on the left half while the stick is held leaves its centre.
		p = Player.position;
		World.Finger(0, 200, 200, TouchPhase.Began);
		Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(200, 260), deltaPosition = new Vector2(0, 60), phase = TouchPhase.Moved },
			new Touch { fingerId = 1, position = new Vector2(400, 500), phase = TouchPhase.Began });
		Host.Step(25);
		World.Finger(0, 200, 260, TouchPhase.Ended);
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
				? () => { World.Tap(300, 300); World.Tap(300, 300); }
				: () => World.Press("Jump");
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
		World.Tap(300, 300);
		Host.Step(20);
		World.Tap(300, 300);
		Host.Step(2);
		Assert.InRange(Player.position.y, 0.99f, 1.01f);
	}

	/// Crouched, half a metre lower, or standing.
	static void Crouched(bool down)
	{
		Assert.Equal(down, FPSWalkerTouch.fw.crouched);
		Assert.InRange(Player.position.y, down ? 0.49f : 0.99f, down ? 0.51f : 1.01f);
	}

	[Fact]
	public void TheCrouchButtonCrouchesAndStandsAndAForcedCrouchZoneHoldsThePlayerDown()
	{
		PlayerLevel.Start(RuntimePlatform.Android, root =>
			World.Trigger<forceCrouch>("lowZone", root, new Vector3(0, 1.5f, 6), new Vector3(4, 3, 4)).rg = true);
		FPSWalkerTouch walker = FPSWalkerTouch.fw;
		GUITexture button = crouchButtonPosition.cbp.guiCrouchButton;

		foreach (bool down in new[] { true, false })
		{
			World.Tap(button);
			Host.Step(30);
			Crouched(down);
			Assert.Equal(down ? "crouch" : "stay", button.texture.name);
			Assert.True(walker.grounded);
		}

		// Into the low zone: down, and the button cannot raise the player there; out: up.
		World.Drag(0, 200, 200, 0, 60, 75);
		Host.Step(30);
		Assert.True(walker.crouched);
		Assert.InRange(Player.position.z, 5, 7);
		World.Tap(button);
		Host.Step(5);
		Assert.True(walker.crouched);
		Assert.Equal("crouch", button.texture.name);
		World.Drag(0, 200, 200, 0, 60, 50);
		Host.Step(30);
		Crouched(false);

		// On PC the Crouch button does the same; the touch button keeps no picture.
		PlayerLevel.Start(RuntimePlatform.WindowsPlayer);
		button = crouchButtonPosition.cbp.guiCrouchButton;
		Host.SetButton("Crouch", true);
		Host.Step(30);
		Crouched(true);
		Assert.Null(button.texture);
		Host.SetButton("Crouch", false);
		Host.Step();
		Host.SetButton("Crouch", true);
		Host.Step(30);
		Crouched(false);
		Assert.Null(button.texture);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PausingStopsTheViewTurning()
	{
		PlayerLevel.Start(RuntimePlatform.Android);
		World.Press("Escape");
		Assert.Equal(0, Time.timeScale);
		World.Drag(1, 900, 360, 20, 20, 5);
		Assert.Equal(0f, Player.eulerAngles.y);
		Assert.Equal(0f, Camera.main.transform.localEulerAngles.x);
		World.Press("Escape");
		World.Drag(1, 900, 360, 20, 0, 5);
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
		World.Press("Escape");
		float yaw = Player.eulerAngles.y;
		Host.Step(5);
		Assert.Equal(yaw, Player.eulerAngles.y);
		Assert.Empty(Host.errors);
	}
}
