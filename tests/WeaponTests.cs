using System.Linq;
using UnityEngine;
using Xunit;

// J7 switching and HUD, J8 firearms, J9 crowbar: a level resumed from a save, the player's weapons
// under weaponManager (1 crowbar, 2 ak47, 3 grenade, 4 bomb, 5 cz75, 6 shotgun; 3 and 4 not owned),
// a zombie (AIZombieV2 with damegeRecevier body parts) in front of the player and a metal wall behind it.
public class WeaponTests
{
	class Level
	{
		public weaponManager wm;
		public Camera camera;
		public GUITexture icon, zoom;
		public Texture2D[] icons, digits;
		public GUITexture[] number;   // number1..number6 at 1..6
		public AIZombieV2 zombie;
		public Transform wall, head;
		public Animator crowbar;
	}

	static Level Start(RuntimePlatform platform, int weapon, float zombieZ, params int[] ammo)
	{
		World.Reset(platform);
		// The save a checkpoint leaves (weaponManager.fcSaveState(" ")), read back by fcLoadGame.
		PlayerPrefs.SetInt("continuePlayData", 1);
		PlayerPrefs.SetInt("lastPlayerWeapon ", weapon);
		PlayerPrefs.SetInt(" lastWeapon", weapon);
		PlayerPrefsX.SetIntArray(" weaponsList", new[] { 0, 1, 1, 0, 0, 1, 1 });
		string[] keys = { "cz75Bulletsleft", "cz75Clip", "ak47Bulletsleft", "ak47Clip", "shotgunBulletsleft", "shotgunClip" };
		for (int i = 0; i < ammo.Length; i++) PlayerPrefs.SetInt(" " + keys[i], ammo[i]);
		Level l = new Level();
		Scenes.Register(n => Build(l, zombieZ));
		Host.StartLevel(2);
		Host.StepSeconds(3);   // the save loads after a second, then the weapon is drawn
		return l;
	}

	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	static T Box<T>(string name, Transform parent, Vector3 at, Vector3 size, string texture) where T : Renderer
	{
		BoxCollider c = World.Add<BoxCollider>(name, parent, typeof(T));
		c.transform.position = at;
		c.size = size;
		T r = c.GetComponent<T>();
		r.sharedMaterial = new Material(Shader.Find("Diffuse")) { mainTexture = Tex(texture) };
		return r;
	}

	/// A child placed at its parent's origin (World.Add keeps the world position, as Unity does).
	static T At<T>(string name, Transform parent, params System.Type[] more) where T : Component
	{
		T c = World.Add<T>(name, parent, more);
		c.transform.localPosition = Vector3.zero;
		return c;
	}

	static Transform Empty(string name, Transform parent)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = Vector3.zero;
		return t;
	}

	static T Weapon<T>(GameObject[] slots, int slot, string name, Transform parent) where T : Component
	{
		T w = At<T>(name, parent, typeof(Animator), typeof(AudioSource));
		slots[slot] = w.gameObject;
		return w;
	}

	static SkinnedMeshRenderer Mesh(Component w) { return At<SkinnedMeshRenderer>("mesh", w.transform); }
	static GameObject Flash(Component w) { MeshRenderer r = At<MeshRenderer>("flash", w.transform); r.enabled = false; return r.gameObject; }

	static void Build(Level l, float zombieZ)
	{
		AudioClip clip = AudioClip.Create("sound", 0.3f);
		GameObject[] effects = { new GameObject("zombie"), new GameObject("concrete"), new GameObject("metal") };
		Transform root = new GameObject("level").transform;

		sceneControll sc = World.Add<sceneControll>("sceneControll", root);
		Transform player = World.Add<Rigidbody>("player", root, typeof(CapsuleCollider), typeof(playerDamageRecevier), typeof(MouseLookTouch)).transform;
		player.gameObject.tag = "Player";
		player.position = new Vector3(0, 1, 0);
		player.GetComponent<MouseLookTouch>().axes = RotationAxes.MouseX;
		l.camera = At<Camera>("camera", player, typeof(MouseLookTouch));
		l.camera.gameObject.tag = "MainCamera";
		l.camera.transform.localPosition = new Vector3(0, 0.6f, 0);
		l.camera.GetComponent<MouseLookTouch>().axes = RotationAxes.MouseY;
		BoxCollider floor = World.Add<BoxCollider>("floor", root);
		floor.size = new Vector3(50, 1, 50);
		floor.transform.position = new Vector3(0, -0.5f, 0);
		Transform spawn = Empty("spawn", root);
		spawn.position = player.position;
		sc.cameraMain = l.camera;
		sc.shootHitsList = effects;
		sc.shootHitSelected = effects[1];
		sc.playerPrefab = player;
		sc.pointToSpawPlayer = new[] { spawn };

		// The weapons, all of them aiming from the camera.
		l.wm = At<weaponManager>("weapons", l.camera.transform);
		l.wm.cameraPlayer = l.camera;
		l.wm.weaponsList = new int[7];
		GameObject[] slots = l.wm.weapons = new GameObject[7];
		Transform w = l.wm.transform;
		slots[0] = Empty("hands", w).gameObject;
		crowbar bar = Weapon<crowbar>(slots, 1, "crowbar", w);
		bar.crowbarObject = Mesh(bar);
		bar.fireSound = clip;
		l.crowbar = bar.GetComponent<Animator>();
		crowbar_thick thick = At<crowbar_thick>("crowbarHead", bar.transform, typeof(BoxCollider));
		thick.animator = l.crowbar;
		thick.hitPoints = 20;
		BoxCollider edge = thick.GetComponent<BoxCollider>();
		edge.isTrigger = true;
		edge.size = new Vector3(0.8f, 0.3f, 0.3f);
		l.head = thick.transform;
		l.head.localPosition = new Vector3(0, 0, 0.5f);
		ak47 ak = Weapon<ak47>(slots, 2, "ak47", w);
		ak.akObject = Mesh(ak); ak.akSObject = Mesh(ak); ak.muzzleFlash = Flash(ak); ak.cam = l.camera.transform;
		slots[3] = Empty("grenade", w).gameObject;
		slots[4] = Empty("bomb", w).gameObject;
		cz75 cz = Weapon<cz75>(slots, 5, "cz75", w);
		cz.akObject = Mesh(cz); cz.muzzleFlash = Flash(cz); cz.cam = l.camera.transform; cz.bulletsPerClip = 12;
		shotgun sg = Weapon<shotgun>(slots, 6, "shotgun", w);
		sg.akObject = Mesh(sg); sg.muzzleFlash = Flash(sg); sg.muzzleFlashSecond = Flash(sg); sg.cam = l.camera.transform;
		sg.shotDirection = Empty("shotDirection", sg.transform);
		sg.shotPosition = Empty("shotPosition", sg.transform);
		sg.shotPosition.localPosition = new Vector3(0, 0, 1);

		// The HUD: weapon icon, six ammo digits, the touch buttons.
		l.icon = World.Add<GUITexture>("weaponIcon", root, typeof(weasponsHUD));
		l.icon.GetComponent<weasponsHUD>().weaponsIcons = l.icons = Enumerable.Range(0, 7).Select(i => Tex("icon" + i)).ToArray();
		hudWeaponsNumbers hud = World.Add<hudWeaponsNumbers>("ammo", root);
		hud.numbers = l.digits = Enumerable.Range(0, 12).Select(i => Tex("digit" + i)).ToArray();
		l.number = Enumerable.Range(0, 7).Select(i => i == 0 ? null : World.Add<GUITexture>("number" + i, root)).ToArray();
		hud.number1 = l.number[1]; hud.number2 = l.number[2]; hud.number3 = l.number[3];
		hud.number4 = l.number[4]; hud.number5 = l.number[5]; hud.number6 = l.number[6];
		touchControll tc = World.Add<touchControll>("touch", root);
		tc.guiWeaponsButton = l.icon;
		l.zoom = tc.guiZoomButton = World.Add<GUITexture>("zoomButton", root, typeof(zoomButton));
		l.zoom.GetComponent<zoomButton>().guiFireButton = l.zoom;
		tc.guiReloadButton = World.Add<GUITexture>("reloadButton", root, typeof(reloadButton));
		tc.guiReloadButton.GetComponent<reloadButton>().guiFireButton = tc.guiReloadButton;
		tc.guiFireButton = World.Add<GUITexture>("fireButton", root, typeof(fireButtonPosition));
		tc.guiFireButton.GetComponent<fireButtonPosition>().guiFireButton = tc.guiFireButton;
		tc.guiCrouchButton = World.Add<GUITexture>("crouchButton", root);
		tc.look1 = player.GetComponent<MouseLookTouch>();
		tc.look2 = l.camera.GetComponent<MouseLookTouch>();

		// The zombie: two body parts at head height, standing at its only waypoint.
		l.zombie = World.Add<AIZombieV2>("giant", root, typeof(NavMeshAgent), typeof(Animator));
		l.zombie.transform.position = new Vector3(0, 0, zombieZ);
		l.zombie.attackSopunds = l.zombie.walkSounds = l.zombie.diedSounds = new[] { clip };
		l.zombie.playerTransform = player;
		l.zombie.playerTarget = l.camera.transform;
		l.zombie.waypointContainer = Empty("waypoints", root);
		Transform point = Empty("point", l.zombie.waypointContainer);
		point.position = l.zombie.transform.position;
		Box<SkinnedMeshRenderer>("spine", l.zombie.transform, new Vector3(0, 1.6f, zombieZ), new Vector3(0.4f, 0.8f, 0.4f), "zombie_giant").gameObject.AddComponent<damegeRecevier>();
		Box<SkinnedMeshRenderer>("arm", l.zombie.transform, new Vector3(0.3f, 1.6f, zombieZ), new Vector3(0.2f, 0.8f, 0.4f), "zombie_giant").gameObject.AddComponent<damegeRecevier>();
		l.wall = Box<MeshRenderer>("wall", root, new Vector3(0, 1.6f, 3), new Vector3(40, 40, 0.2f), "metal_door").transform;
	}

	static void Press(string button, int frames = 10)
	{
		Host.SetButton(button, true); Host.Step();
		Host.SetButton(button, false); Host.Step(frames);
	}

	static void Tap(GUITexture button)
	{
		Rect r = button.pixelInset;
		Vector2 at = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		Host.SetTouches(new Touch { position = at, phase = TouchPhase.Began }); Host.Step();
		Host.SetTouches(new Touch { position = at, phase = TouchPhase.Ended }); Host.Step();
		Host.SetTouches();
		Host.Step(20);
	}

	static void Swipe(Level l, float dx)
	{
		Rect r = l.icon.pixelInset;
		Vector2 from = new Vector2(r.x + r.width / 2 - dx, r.y + r.height / 2);
		Host.SetTouches(new Touch { position = from, phase = TouchPhase.Began }); Host.Step();
		Host.SetTouches(new Touch { position = from + new Vector2(dx, 0), deltaPosition = new Vector2(dx, 0), phase = TouchPhase.Moved }); Host.Step();
		Host.SetTouches(new Touch { position = from + new Vector2(dx, 0), phase = TouchPhase.Ended }); Host.Step();
		Host.SetTouches();
		Host.Step(20);   // past the double-tap window
	}

	static void Held(Level l, int slot)
	{
		Assert.Equal(slot, l.wm.currentWeapon);
		for (int i = 0; i < 7; i++) Assert.Equal(i == slot, l.wm.weapons[i].activeInHierarchy);
		Assert.Same(l.icons[slot], l.icon.texture);
	}

	[Fact]
	public void KeysWheelAndSwipeSwitchOwnedWeaponsAndTheIconAndOnlyFirearmsZoom()
	{
		Level l = Start(RuntimePlatform.WindowsPlayer, 1, 2);
		Held(l, 1);
		Press("Weapon6"); Held(l, 6);
		Press("Weapon5"); Held(l, 5);
		Press("Weapon3"); Held(l, 5);   // no grenade owned
		Host.SetAxis("Mouse ScrollWheel", -0.1f); Host.Step();
		Host.SetAxis("Mouse ScrollWheel", 0); Host.Step(5);
		Held(l, 2);   // down past the bomb and grenade slots, not owned
		Press("Zoom"); Assert.Equal(35, l.camera.fieldOfView);
		Press("Zoom"); Assert.Equal(60, l.camera.fieldOfView);
		Press("Weapon1"); Press("Zoom");
		Assert.Equal(60, l.camera.fieldOfView);

		l = Start(RuntimePlatform.Android, 1, 2);
		Press("Weapon6"); Held(l, 1);   // touch devices have no weapon keys
		Swipe(l, 30); Held(l, 2);
		Swipe(l, 30); Held(l, 5);
		Swipe(l, -30); Held(l, 2);
		Tap(l.zoom);
		Assert.Equal(35, l.camera.fieldOfView);
		Swipe(l, -30); Held(l, 1);
		Assert.Equal(60, l.camera.fieldOfView);
		Tap(l.zoom);
		Assert.Equal(60, l.camera.fieldOfView);
	}

	static GameObject[] Effects(string surface)
	{
		return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == surface + "(Clone)").Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void FirearmsHitWhatTheRayMeetsWithTheEffectOfItsTextureCountDownAndReload()
	{
		Level l = Start(RuntimePlatform.WindowsPlayer, 5, 2, 2, 1, 40, 2, 1, 4);
		Press("Fire1");
		Assert.Equal(95, l.zombie.hitPoints);
		GameObject blood = Effects("zombie").Single();
		Assert.Null(blood.transform.parent);
		Assert.Equal(new Vector3(0, 1.6f, 1.8f), blood.transform.position);
		Assert.Equal(1, l.wm.cz75Bulletsleft);
		Assert.Same(l.digits[1], l.number[5].texture);

		Press("Reload", 5);
		Assert.True(l.wm.isReolading);
		Press("Weapon2", 30);   // no switching during a reload
		Assert.False(l.wm.isReolading);
		Held(l, 5);
		Assert.Equal(12, l.wm.cz75Bulletsleft);
		Assert.Equal(0, l.wm.cz75Clip);
		Assert.Same(l.digits[1], l.number[5].texture);
		Assert.Same(l.digits[2], l.number[1].texture);
		Assert.Same(l.digits[0], l.number[6].texture);

		Press("Weapon2", 70);
		Press("Fire1");
		Assert.Equal(90, l.zombie.hitPoints);
		Assert.Equal(39, l.wm.ak47Bulletsleft);
		Assert.Equal(2, Effects("zombie").Length);

		Press("Weapon6", 85);
		Press("Fire1");
		Assert.Equal(0, l.wm.shotgunBulletsleft);
		int pelletsOnZombie = Effects("zombie").Length - 2;
		GameObject[] onWall = Effects("metal");
		Assert.Equal(10, pelletsOnZombie + onWall.Length);   // ten pellets a shot
		Assert.True(onWall.Length > 0);
		Assert.All(onWall, e => Assert.Same(l.wall, e.transform.parent));
		Assert.Equal(90 - 5 * pelletsOnZombie, l.zombie.hitPoints);
	}

	// Digits in reading order: number5 number1 number2 (bullets), number6 number3 number4 (clips); 11 is blank.
	static void Digits(Level l, params int[] shown)
	{
		int[] slot = { 5, 1, 2, 6, 3, 4 };
		for (int i = 0; i < 6; i++) Assert.Same(l.digits[shown[i]], l.number[slot[i]].texture);
	}

	[Fact]
	public void AmmoDigitsFillFromTheLeftAndTheCrowbarShowsNone()
	{
		Level l = Start(RuntimePlatform.WindowsPlayer, 1, 2, 7, 12, 105, 0);
		Digits(l, 11, 11, 11, 11, 11, 11);
		Press("Weapon5");
		Digits(l, 7, 11, 11, 1, 2, 11);
		Press("Weapon2");
		Digits(l, 1, 0, 5, 0, 11, 11);
		Rect n5 = l.number[5].pixelInset, n1 = l.number[1].pixelInset, n2 = l.number[2].pixelInset, n6 = l.number[6].pixelInset;
		Assert.True(n5.x < n1.x && n1.x < n2.x && n2.x + n2.width == 1280 && n5.y == n1.y && n1.y == n2.y);
		Assert.True(n6.x == n5.x && n6.y == n5.y - n5.height && n5.y + n5.height == 720);
	}

	// Fire1 starts the swing; the clip raises FiringCurve and carries the head into reach and back
	// (played here: the stand-in has no animation clips).
	static void Swing(Level l, Vector3 reach, Vector3 rest)
	{
		Host.SetButton("Fire1", true); Host.Step();
		Assert.True(l.crowbar.GetBool("Fire"));
		l.crowbar.SetFloat("FiringCurve", 1); Host.Step();
		l.head.localPosition = reach; Host.Step(3);
		l.head.localPosition = rest; l.crowbar.SetFloat("FiringCurve", 0);
		Host.SetButton("Fire1", false); Host.Step(15);
	}

	[Fact]
	public void ACrowbarSwingThatReachesTheZombieHurtsItOncePerSwing()
	{
		Level l = Start(RuntimePlatform.WindowsPlayer, 1, 1.2f);
		Vector3 rest = l.head.localPosition, reach = new Vector3(0, 0, 1.1f);
		l.head.localPosition = reach; Host.Step(3);   // touching without a swing
		l.head.localPosition = rest; Host.Step(3);
		Assert.Equal(100, l.zombie.hitPoints);
		Swing(l, reach, rest);   // spine and arm touched in one swing
		Assert.Equal(80, l.zombie.hitPoints);
		Swing(l, reach, rest);
		Assert.Equal(60, l.zombie.hitPoints);
	}
}
