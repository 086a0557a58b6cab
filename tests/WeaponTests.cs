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
		public Texture2D[] icons;
		public Texture[] digits;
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
		World.SavedWeapons(weapon, 1, 2, 5, 6);
		PlayerPrefs.SetInt(" lastWeapon", weapon);
		string[] keys = { "cz75Bulletsleft", "cz75Clip", "ak47Bulletsleft", "ak47Clip", "shotgunBulletsleft", "shotgunClip" };
		for (int i = 0; i < ammo.Length; i++) PlayerPrefs.SetInt(" " + keys[i], ammo[i]);
		Level l = new Level();
		World.Play(2, n => Build(l, zombieZ), 3);   // the save loads after a second, then the weapon is drawn
		return l;
	}

	static T Box<T>(string name, Transform parent, Vector3 at, Vector3 size, string texture) where T : Renderer
	{
		BoxCollider c = World.Add<BoxCollider>(name, parent, typeof(T));
		c.transform.position = at;
		c.size = size;
		T r = c.GetComponent<T>();
		r.sharedMaterial = new Material(Shader.Find("Diffuse")) { mainTexture = texture == null ? null : World.Tex(texture) };
		return r;
	}

	/// A child placed at its parent's origin (World.Add keeps the world position, as Unity does).
	static T At<T>(string name, Transform parent, params System.Type[] more) where T : Component
	{
		T c = World.Add<T>(name, parent, more);
		c.transform.localPosition = Vector3.zero;
		return c;
	}

	static T Weapon<T>(GameObject slot) where T : Component
	{
		T w = slot.AddComponent<T>();
		slot.AddComponent<Animator>();
		slot.AddComponent<AudioSource>();
		return w;
	}

	static SkinnedMeshRenderer Mesh(Component w) { return At<SkinnedMeshRenderer>("mesh", w.transform); }
	static GameObject Flash(Component w) { MeshRenderer r = At<MeshRenderer>("flash", w.transform); r.enabled = false; return r.gameObject; }

	static void Build(Level l, float zombieZ)
	{
		AudioClip clip = World.Clip("sound", 0.3f);
		Transform root = new GameObject("level").transform;
		l.camera = World.Player(root, Vector3.up, 0.6f, typeof(playerDamageRecevier), typeof(MouseLookTouch));
		Transform player = l.camera.transform.parent;
		player.GetComponent<MouseLookTouch>().axes = RotationAxes.MouseX;
		l.camera.gameObject.AddComponent<MouseLookTouch>().axes = RotationAxes.MouseY;
		World.Ground(root);
		World.Hits(World.Control(root, l.camera, player, player.position), "zombie", "concrete", "metal");

		// The weapons, all of them aiming from the camera.
		l.wm = World.Weapons(l.camera);
		GameObject[] slots = l.wm.weapons;
		crowbar bar = Weapon<crowbar>(slots[1]);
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
		ak47 ak = Weapon<ak47>(slots[2]);
		ak.akObject = Mesh(ak); ak.akSObject = Mesh(ak); ak.muzzleFlash = Flash(ak); ak.cam = l.camera.transform;
		cz75 cz = Weapon<cz75>(slots[5]);
		cz.akObject = Mesh(cz); cz.muzzleFlash = Flash(cz); cz.cam = l.camera.transform; cz.bulletsPerClip = 12;
		shotgun sg = Weapon<shotgun>(slots[6]);
		sg.akObject = Mesh(sg); sg.muzzleFlash = Flash(sg); sg.muzzleFlashSecond = Flash(sg); sg.cam = l.camera.transform;
		sg.shotDirection = World.Empty("shotDirection", sg.transform);
		sg.shotPosition = World.Empty("shotPosition", sg.transform, new Vector3(0, 0, 1));

		// The HUD: weapon icon, six ammo digits, the touch buttons.
		weasponsHUD icon = World.Icon(root);
		l.icon = icon.GetComponent<GUITexture>();
		l.icons = icon.weaponsIcons;
		hudWeaponsNumbers hud = World.Digits(root);
		l.digits = hud.numbers;
		l.number = new[] { null, hud.number1, hud.number2, hud.number3, hud.number4, hud.number5, hud.number6 };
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
		l.zombie.waypointContainer = World.Points("waypoints", root, l.zombie.transform.position);
		Box<SkinnedMeshRenderer>("spine", l.zombie.transform, new Vector3(0, 1.6f, zombieZ), new Vector3(0.4f, 0.8f, 0.4f), "zombie_giant").gameObject.AddComponent<damegeRecevier>();
		Box<SkinnedMeshRenderer>("arm", l.zombie.transform, new Vector3(0.3f, 1.6f, zombieZ), new Vector3(0.2f, 0.8f, 0.4f), "zombie_giant").gameObject.AddComponent<damegeRecevier>();
		l.wall = Box<MeshRenderer>("wall", root, new Vector3(0, 1.6f, 3), new Vector3(40, 40, 0.2f), "metal_door").transform;
	}

	static void Press(string button, int frames = 10) { World.Press(button, frames); }

	static void Swipe(Level l, float dx)
	{
		Vector2 to = l.icon.pixelInset.center;
		World.Drag(0, to.x - dx, to.y, dx, 0);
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

		// A save holding a weapon no longer owned (the grenade) draws the one below it.
		l = Start(RuntimePlatform.WindowsPlayer, 3, 2);
		Held(l, 2);

		l = Start(RuntimePlatform.Android, 1, 2);
		Press("Weapon6"); Held(l, 1);   // touch devices have no weapon keys
		Swipe(l, 30); Held(l, 2);
		Swipe(l, 30); Held(l, 5);
		Swipe(l, -30); Held(l, 2);
		World.Tap(l.zoom);
		Host.Step(20);
		Assert.Equal(35, l.camera.fieldOfView);
		Swipe(l, -30); Held(l, 1);
		Assert.Equal(60, l.camera.fieldOfView);
		World.Tap(l.zoom);
		Host.Step(20);
		Assert.Equal(60, l.camera.fieldOfView);
	}

	[Fact]
	public void FirearmsHitWhatTheRayMeetsWithTheEffectOfItsTextureCountDownAndReload()
	{
		Level l = Start(RuntimePlatform.WindowsPlayer, 5, 2, 2, 1, 40, 2, 1, 4);
		Press("Fire1");
		Assert.Equal(95, l.zombie.hitPoints);
		GameObject blood = World.Clones("zombie").Single();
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
		Assert.Equal(2, World.Clones("zombie").Length);

		Press("Weapon6", 85);
		Press("Fire1");
		Assert.Equal(0, l.wm.shotgunBulletsleft);
		int pelletsOnZombie = World.Clones("zombie").Length - 2;
		GameObject[] onWall = World.Clones("metal");
		Assert.Equal(10, pelletsOnZombie + onWall.Length);   // ten pellets a shot
		Assert.True(onWall.Length > 0);
		Assert.All(onWall, e => Assert.Same(l.wall, e.transform.parent));
		Assert.Equal(90 - 5 * pelletsOnZombie, l.zombie.hitPoints);

		// Held on, the empty shotgun waits to reload; a switch away and back in that wait does not
		// leave it stuck.
		Press("Fire1", 3);
		Press("Weapon5", 85);
		Press("Weapon6", 85);
		Press("Fire1", 30);
		Assert.Equal(40, l.wm.shotgunBulletsleft);
		Assert.Equal(2, l.wm.shotgunClip);

		// A crate whose material has no texture takes the default effect from each firearm.
		Transform crate = Box<MeshRenderer>("crate", l.wall.parent, new Vector3(0, 1.6f, 1), new Vector3(2, 2, 0.2f), null).transform;
		Press("Fire1");
		Assert.Equal(39, l.wm.shotgunBulletsleft);
		Press("Weapon5", 85);
		Press("Fire1");
		Assert.Equal(11, l.wm.cz75Bulletsleft);
		Press("Weapon2", 70);
		Press("Fire1");
		Assert.Equal(38, l.wm.ak47Bulletsleft);
		Assert.Equal(12, World.Clones("concrete").Length);
		Assert.All(World.Clones("concrete"), e => Assert.Same(crate, e.transform.parent));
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
