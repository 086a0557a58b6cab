using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A game level as the level-object tests need it, built as the inspector would have set it: the
// player (with camera, weapons, grenade and bomb in hand), the HUD digits and weapon icon, the
// health bar, the blood screen, sceneControll and bombDynamicContent, all under one
// root "level" (registered as level 2). The player stands at spawn point 0 (0,1,0) looking along +z.
internal static class ObjectsLevel
{
	public static Transform root, player;
	public static weaponManager wm;
	public static GameObject grenadePrefab, bombPrefab;

	public static AudioClip Clip(string name) { return AudioClip.Create(name, 0.5f); }

	/// Starts level 2 with the extra objects `more` makes (after `prefs`, a saved game, is written)
	/// and lets 1.2 s pass: sceneControll hands the saved state out at 1 s.
	public static void Start(Action more = null, Action prefs = null)
	{
		World.Reset(RuntimePlatform.WindowsPlayer);
		Scenes.Register(i => Build(more));
		if (prefs != null) prefs();
		Host.StartLevel(2);
		Host.StepSeconds(1.2f);
	}

	public static GameObject Obj(string name, Transform parent, Vector3 at, params Type[] types)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = at;
		foreach (Type t in types) g.AddComponent(t);
		return g;
	}

	public static void UseIcon() { Scenes.Gui<GUITexture>("useIcon", root).gameObject.AddComponent<useIcon>(); }

	public static T Trigger<T>(string name, Vector3 at, Vector3 size) where T : Component
	{
		GameObject g = Obj(name, root, at);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return g.AddComponent<T>();
	}

	/// The player steps to (x, z) and a few frames pass.
	public static void WalkTo(float x, float z)
	{
		player.position = new Vector3(x, 1, z);
		Host.Step(3);
	}

	public static void Press(string button)
	{
		Host.SetButton(button, true); Host.Step();
		Host.SetButton(button, false); Host.Step();
	}

	static Texture2D[] Textures(string prefix, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Texture2D(1, 1) { name = prefix + i }).ToArray();
	}

	static void Build(Action more)
	{
		grenadePrefab = GrenadePrefab();
		bombPrefab = BombPrefab();
		root = new GameObject("level").transform;
		Obj("ground", root, new Vector3(0, -0.5f, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(400, 1, 400);

		player = Obj("player", root, Vector3.up, typeof(Rigidbody), typeof(CapsuleCollider)).transform;
		player.tag = "Player";
		playerDamageRecevier pdr = player.gameObject.AddComponent<playerDamageRecevier>();
		pdr.hitPoints = pdr.origHitPoints = pdr.hitPointsMax = 100;
		pdr.hurtSounds = new[] { Clip("hurt") };
		Camera cam = Obj("mainCamera", player, new Vector3(0, 1.6f, 0), typeof(Camera)).GetComponent<Camera>();
		cam.tag = "MainCamera";
		wm = Obj("weapons", cam.transform, cam.transform.position, typeof(weaponManager)).GetComponent<weaponManager>();
		wm.cameraPlayer = cam;
		wm.range = 2;
		wm.weaponsList = new int[7];
		string[] names = { "hands", "crowbar", "ak47", "grenade", "bomb", "cz75", "shotgun" };
		wm.weapons = names.Select(n => Obj(n, wm.transform, wm.transform.position)).ToArray();

		GameObject g = wm.weapons[3];
		g.AddComponent<Animator>();
		g.AddComponent<AudioSource>();
		granadeHand hand = g.AddComponent<granadeHand>();
		hand.projectile = grenadePrefab;
		hand.fireSound = Clip("throw");
		hand.fireStartPoint = Obj("throwPoint", g.transform, new Vector3(0, 1.6f, 1)).transform;
		hand.objectInHand = Obj("grenadeInHand", g.transform, g.transform.position, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
		GameObject b = wm.weapons[4];
		b.AddComponent<Animator>();
		handBomb bombHand = b.AddComponent<handBomb>();
		bombHand.projectile = bombPrefab;
		bombHand.fireSound = Clip("place");
		bombHand.bombObjectInHand = Obj("bombInHand", b.transform, b.transform.position, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();

		hudWeaponsNumbers hud = Obj("hudNumbers", root, Vector3.zero, typeof(hudWeaponsNumbers)).GetComponent<hudWeaponsNumbers>();
		hud.numbers = Textures("digit", 12);
		hud.number1 = Scenes.Gui<GUITexture>("number1", hud.transform);
		hud.number2 = Scenes.Gui<GUITexture>("number2", hud.transform);
		hud.number3 = Scenes.Gui<GUITexture>("number3", hud.transform);
		hud.number4 = Scenes.Gui<GUITexture>("number4", hud.transform);
		hud.number5 = Scenes.Gui<GUITexture>("number5", hud.transform);
		hud.number6 = Scenes.Gui<GUITexture>("number6", hud.transform);
		weasponsHUD icon = Scenes.Gui<GUITexture>("weaponIcon", root).gameObject.AddComponent<weasponsHUD>();
		icon.weaponsIcons = Textures("icon", 7);
		healthBarIcon bar = Obj("healthBar", root, Vector3.zero, typeof(healthBarIcon)).GetComponent<healthBarIcon>();
		bar.guiTextureObjectFor = Scenes.Gui<GUITexture>("healthFor", bar.transform);
		bar.guiTextureObjectBack = Scenes.Gui<GUITexture>("healthBack", bar.transform);
		bar.pauseButton = Scenes.Gui<GUITexture>("pause", bar.transform);
		Scenes.Gui<GUITexture>("blood", root).gameObject.AddComponent<bloodyScreen>().bloodyGUI = World.Find<GUITexture>("blood");

		sceneControll sc = Obj("sceneControll", root, Vector3.zero, typeof(sceneControll)).GetComponent<sceneControll>();
		sc.cameraMain = cam;
		sc.playerPrefab = player;
		sc.pointToSpawPlayer = new[] { Obj("spawn0", root, Vector3.up).transform, Obj("spawn1", root, new Vector3(5, 1, 0)).transform };
		bombDynamicContent bombs = Obj("bombs", root, Vector3.zero, typeof(bombDynamicContent)).GetComponent<bombDynamicContent>();
		bombs.bombObject = bombPrefab;
		bombs.bombsInScene = new Vector3[100];
		bombs.bombInSceneRotation = new Quaternion[100];
		bombs.bombParanted = new int[100];
		bombs.parentObjectID = new string[100];
		bombs.gameObjetParent = new Transform[100];
		bombs.bombObjects = new GameObject[100];
		if (more != null) more();
	}

	// No script for the thrown grenade is in src: its prefab carries mineObject, the project's own
	// charge that arms 2 s after it appears and goes off on the next touch.
	static GameObject GrenadePrefab()
	{
		GameObject g = new GameObject("grenade");
		g.AddComponent<Rigidbody>();
		BoxCollider touch = g.AddComponent<BoxCollider>();
		touch.isTrigger = true;
		touch.size = Vector3.one * 0.3f;
		mineObject m = g.AddComponent<mineObject>();
		m.explosionSound = Clip("boom");
		m.impactSounds = new AudioClip[0];
		m.@object = Obj("grenadeBody", g.transform, Vector3.zero, typeof(MeshRenderer), typeof(BoxCollider));
		m.@object.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
		return Host.Prefab(g);
	}

	static GameObject BombPrefab()
	{
		GameObject g = new GameObject("bombObject");
		g.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
		g.AddComponent<MeshRenderer>();
		bompObject bomb = g.AddComponent<bompObject>();
		bomb.lindeRender = g.AddComponent<LineRenderer>();
		bomb.explosionSound = Clip("boom");
		bomb.activatedSound = Clip("beep");
		bomb.impactSounds = new AudioClip[0];
		bomb.@object = Obj("bombBody", g.transform, Vector3.zero, typeof(MeshRenderer));
		return Host.Prefab(g);
	}
}

// J11 pickups and J18 doors and boxes.
public class PickupDoorTests
{
	static Transform Player { get { return ObjectsLevel.player; } }
	static weaponManager Wm { get { return ObjectsLevel.wm; } }

	/// A pickup tagged Item at (0, 1.6, z): its trigger is its reach, its mesh what the player sees.
	static T Pickup<T>(string name, float z) where T : Component
	{
		T pick = ObjectsLevel.Trigger<T>(name, new Vector3(0, 1.6f, z), Vector3.one * 3);
		pick.tag = "Item";
		pick.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		pick.gameObject.AddComponent<MeshRenderer>();
		GameObject mesh = ObjectsLevel.Obj(name + "Mesh", pick.transform, pick.transform.position, typeof(MeshRenderer), typeof(BoxCollider));
		mesh.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
		return pick;
	}

	static ak47PickUp Ak(string name, float z)
	{
		ak47PickUp ak = Pickup<ak47PickUp>(name, z);
		ak.pickSound = ObjectsLevel.Clip("pick");
		ak.akObject = ak.akObject2 = ak.transform.GetChild(0).gameObject;
		return ak;
	}

	static addHealth Health(float z)
	{
		addHealth pack = Pickup<addHealth>("health", z);
		pack.pickSound = ObjectsLevel.Clip("pick");
		pack.entityObject = pack.transform.GetChild(0).gameObject;
		return pack;
	}

	static string Texture(string gui) { return World.Find<GUITexture>(gui).texture.name; }

	[Fact]
	public void AWeaponInSightAndReachIsTakenAndASecondOneAddsAClip()
	{
		ak47PickUp first = null, second = null;
		ObjectsLevel.Start(() => { first = Ak("ak1", 10); second = Ak("ak2", 20); });

		ObjectsLevel.WalkTo(0, 8.8f);
		Assert.Equal(1, first.picked);
		Assert.Equal(1, Wm.weaponsList[2]);
		Assert.Equal(2, Wm.currentWeapon);
		Assert.True(Wm.weapons[2].activeInHierarchy);
		Assert.Equal(40, Wm.ak47Bulletsleft);
		Assert.Equal("icon2", Texture("weaponIcon"));
		Assert.Equal("digit4", Texture("number5"));
		Assert.Equal("digit0", Texture("number1"));
		Assert.False(first.akObject.renderer.enabled);
		Assert.False(first.collider.enabled);

		ObjectsLevel.WalkTo(0, 18.8f);
		Assert.Equal(1, second.picked);
		Assert.Equal(1, Wm.ak47Clip);
		Assert.Equal(40, Wm.ak47Bulletsleft);
		Assert.Equal("digit1", Texture("number6"));
	}

	[Fact]
	public void AHealthPackIsTakenOnlyOnceThePlayerIsHurt()
	{
		addHealth pack = null;
		ObjectsLevel.Start(() => pack = Health(10));
		playerDamageRecevier pdr = Player.GetComponent<playerDamageRecevier>();

		ObjectsLevel.WalkTo(0, 8.8f);
		Assert.True(pack.inPlayerSight);
		Assert.Equal(0, pack.picked);
		Assert.True(pack.entityObject.renderer.enabled);

		Player.SendMessage("ApplyDamage", 70f);
		Host.Step(2);
		Assert.Equal(1, pack.picked);
		Assert.Equal(80, pdr.hitPoints);
		Assert.False(pack.entityObject.renderer.enabled);
		Assert.Null(pack.entityObject.GetComponent<BoxCollider>());
	}

	[Fact]
	public void APickupIsNotTakenOutOfSightNorByAnEnemyAndLeavingForgetsTheLook()
	{
		ak47PickUp ak = null;
		Rigidbody zombie = null;
		ObjectsLevel.Start(() =>
		{
			ak = Ak("ak", 10);
			zombie = ObjectsLevel.Obj("zombie", ObjectsLevel.root, new Vector3(0, 1, 30), typeof(Rigidbody), typeof(CapsuleCollider)).GetComponent<Rigidbody>();
			zombie.tag = "Enemy";
			zombie.useGravity = false;
		});

		zombie.transform.position = new Vector3(0, 1, 10);
		Host.Step(3);
		Assert.False(ak.playerEnter);
		Assert.False(Wm.playerEnteredItem);
		zombie.transform.position = new Vector3(0, 1, 30);

		Player.rotation = Quaternion.Euler(0, 90, 0);
		ObjectsLevel.WalkTo(0, 8.8f);
		Assert.True(ak.playerEnter);
		Assert.False(ak.inPlayerSight);
		Assert.Equal(0, ak.picked);
		Assert.Equal(0, Wm.weaponsList[2]);

		ObjectsLevel.WalkTo(0, 0);
		Player.rotation = Quaternion.identity;
		Host.Step(3);
		Assert.False(ak.playerEnter);
		Assert.False(Wm.playerEnteredItem);
		Assert.Equal(0, ak.picked);
		Assert.True(ak.akObject.renderer.enabled);
	}

	// A door at z 20 with its trigger in front (z 18.5) and, under the trigger, the block that
	// sends zombies from the outside (z 23) back to their area.
	static doorOne door;
	static doorTrigger trigger;
	static doorTriggerBlockFront block;
	static Transform outside;

	static void Door()
	{
		ObjectsLevel.UseIcon();
		door = ObjectsLevel.Obj("door", ObjectsLevel.root, new Vector3(0, 1, 20), typeof(Animation), typeof(AudioSource)).AddComponent<doorOne>();
		door.doorAnimationOpen = AnimationClip.Create("open", 1);
		door.doorAnimationClose = AnimationClip.Create("close", 1);
		door.animation.AddClip(door.doorAnimationOpen, "open");
		door.animation.AddClip(door.doorAnimationClose, "close");
		door.doorSound = ObjectsLevel.Clip("creak");
		door.lockledSoundDoor = ObjectsLevel.Clip("locked");
		trigger = ObjectsLevel.Trigger<doorTrigger>("doorTrigger", new Vector3(0, 1, 18.5f), new Vector3(3, 2, 3));
		trigger.doorObject = door.transform;
		block = ObjectsLevel.Trigger<doorTriggerBlockFront>("blockFront", new Vector3(0, 1, 23), new Vector3(3, 2, 1));
		block.transform.parent = trigger.transform;
		outside = ObjectsLevel.Obj("outsideArea", ObjectsLevel.root, new Vector3(0, 0, 40)).transform;
		ObjectsLevel.Obj("outsidePoint", outside, new Vector3(0, 0, 45));
		block.outSideAIArea = outside;
	}

	static void Touch(Vector2 at)
	{
		Host.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
		Host.Step();
		Host.SetTouches();
	}

	[Fact]
	public void ADoorOpensByItsUseIconClosesByUseAndPlaysLockedWhenLocked()
	{
		ObjectsLevel.Start(Door);
		GUITexture icon = World.Find<GUITexture>("useIcon");
		Assert.False(icon.enabled);

		ObjectsLevel.WalkTo(0, 18.5f);
		Assert.True(icon.enabled);
		Touch(icon.pixelInset.center);
		Assert.True(door.animation.IsPlaying("open"));
		Assert.True(trigger.doorOpened);
		Assert.True(block.doorOpened);
		Host.StepSeconds(1.1f);
		Assert.Equal(1, door.opened);

		ObjectsLevel.Press("Use");
		Assert.True(door.animation.IsPlaying("close"));
		Host.StepSeconds(1.1f);
		Assert.Equal(0, door.opened);
		Assert.False(block.doorOpened);

		door.locked = true;
		ObjectsLevel.Press("Use");
		Host.Step(5);
		Assert.Equal(0, door.opened);
		Assert.False(door.animation.isPlaying);
		Assert.Equal("locked", door.audio.clip.name);
		Assert.True(door.audio.isPlaying);

		ObjectsLevel.WalkTo(0, 0);
		Assert.False(icon.enabled);
		Assert.False(trigger.iconActiveted);
	}

	[Fact]
	public void AZombieStopsAtTheClosedDoorAndIsSentToTheOutsideArea()
	{
		AIZombieV2 ai = null;
		ObjectsLevel.Start(() =>
		{
			Door();
			Transform inside = ObjectsLevel.Obj("insideArea", ObjectsLevel.root, new Vector3(0, 0, 10)).transform;
			ObjectsLevel.Obj("insidePoint", inside, new Vector3(0, 0, 10));
			GameObject z = ObjectsLevel.Obj("giZombie", ObjectsLevel.root, new Vector3(0, 0, 30), typeof(NavMeshAgent), typeof(Animator), typeof(CapsuleCollider));
			z.tag = "Enemy";
			z.AddComponent<Rigidbody>().isKinematic = true;
			ai = z.AddComponent<AIZombieV2>();
			ai.attackSopunds = ai.walkSounds = ai.diedSounds = new[] { ObjectsLevel.Clip("growl") };
			ai.playerTransform = ai.playerTarget = ObjectsLevel.player;
			ai.waypointContainer = inside;
			ai.mask = -1;
		});

		Host.StepSeconds(1);
		Assert.Equal(outside, ai.waypointContainer);
		Assert.Equal(0, ai.AIState);
		float z = ai.transform.position.z;
		Assert.InRange(z, 23, 25);
		Host.StepSeconds(1);
		Assert.Equal(z, ai.transform.position.z);
		Host.StepSeconds(11);
		Assert.Equal(1, ai.AIState);
		Assert.True(ai.transform.position.z > z + 2);
	}

	[Fact]
	public void ABoxOpensOnceByUseFromItsTriggerOnly()
	{
		openBox box = null;
		OpenBoxTrigger boxTrigger = null;
		ObjectsLevel.Start(() =>
		{
			ObjectsLevel.UseIcon();
			GameObject lid = ObjectsLevel.Obj("box", ObjectsLevel.root, new Vector3(0, 0.5f, 10), typeof(Animation), typeof(AudioSource), typeof(BoxCollider));
			box = lid.AddComponent<openBox>();
			box.rootObject = lid.transform;
			box.doorAnimationOpen = AnimationClip.Create("boxOpen", 1);
			box.doorSound = ObjectsLevel.Clip("lid");
			boxTrigger = ObjectsLevel.Trigger<OpenBoxTrigger>("boxTrigger", new Vector3(0, 1, 8.5f), new Vector3(3, 2, 3));
			boxTrigger.doorObject = lid.transform;
		});
		GUITexture icon = World.Find<GUITexture>("useIcon");

		ObjectsLevel.Press("Use");
		Assert.Equal(0, box.toOpen);

		ObjectsLevel.WalkTo(0, 8.5f);
		Assert.True(icon.enabled);
		ObjectsLevel.Press("Use");
		Assert.True(box.animation.IsPlaying("boxOpen"));
		Assert.False(icon.enabled);
		Host.StepSeconds(1.1f);
		Assert.Equal(1, box.opened);
		Assert.Null(box.GetComponent<BoxCollider>());

		ObjectsLevel.Press("Use");
		Host.StepSeconds(1.1f);
		Assert.Equal(1, box.opened);
		Assert.True(boxTrigger.doorOpened);
	}
}
