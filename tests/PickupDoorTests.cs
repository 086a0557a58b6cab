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

	/// Starts level 2 with the extra objects `more` makes (after `prefs`, a saved game, is written)
	/// and lets 1.2 s pass: sceneControll hands the saved state out at 1 s.
	public static void Start(Action more = null, Action prefs = null)
	{
		World.Reset(RuntimePlatform.WindowsPlayer);
		if (prefs != null) prefs();
		World.Play(2, i => Build(more), 1.2f);
	}

	public static void UseIcon() { World.Add<GUITexture>("useIcon", root, typeof(useIcon)); }

	static void Build(Action more)
	{
		grenadePrefab = GrenadePrefab();
		bombPrefab = BombPrefab();
		root = new GameObject("level").transform;
		World.Ground(root);
		Camera cam = World.Player(root, Vector3.up, 0.6f, typeof(playerDamageRecevier));
		player = cam.transform.parent;
		World.FullHealth(player.GetComponent<playerDamageRecevier>(), cam);
		wm = World.Weapons(cam);
		wm.range = 2;

		GameObject g = wm.weapons[3];
		g.AddComponent<Animator>();
		g.AddComponent<AudioSource>();
		granadeHand hand = g.AddComponent<granadeHand>();
		hand.projectile = grenadePrefab;
		hand.fireSound = World.Clip("throw");
		hand.fireStartPoint = World.Obj("throwPoint", g.transform, new Vector3(0, 1.6f, 1)).transform;
		hand.objectInHand = World.Obj("grenadeInHand", g.transform, g.transform.position, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
		GameObject b = wm.weapons[4];
		b.AddComponent<Animator>();
		handBomb bombHand = b.AddComponent<handBomb>();
		bombHand.projectile = bombPrefab;
		bombHand.fireSound = World.Clip("place");
		bombHand.bombObjectInHand = World.Obj("bombInHand", b.transform, b.transform.position, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();

		World.Digits(root);
		World.Icon(root);
		World.HealthBar(root);
		World.Blood(root);
		World.Control(root, cam, player, Vector3.up, new Vector3(5, 1, 0));
		bombDynamicContent bombs = World.Add<bombDynamicContent>("bombs", root);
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
		m.explosionSound = World.Clip("boom");
		m.impactSounds = new AudioClip[0];
		m.@object = World.Obj("grenadeBody", g.transform, Vector3.zero, typeof(MeshRenderer), typeof(BoxCollider));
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
		bomb.explosionSound = World.Clip("boom");
		bomb.activatedSound = World.Clip("beep");
		bomb.impactSounds = new AudioClip[0];
		bomb.@object = World.Obj("bombBody", g.transform, Vector3.zero, typeof(MeshRenderer));
		return Host.Prefab(g);
	}
}

// J11 pickups and J18 doors and boxes.
public class PickupDoorTests
{
	static Transform Player { get { return ObjectsLevel.player; } }
	static weaponManager Wm { get { return ObjectsLevel.wm; } }

	/// A rifle at (0, 1.6, z): its trigger is its reach, its mesh what the player sees.
	static ak47PickUp Ak(string name, float z)
	{
		ak47PickUp ak = World.Item<ak47PickUp>(name, ObjectsLevel.root, new Vector3(0, 1.6f, z), Vector3.one * 3);
		ak.pickSound = World.Clip("pick");
		ak.akObject = ak.akObject2 = ak.transform.GetChild(0).gameObject;
		return ak;
	}

	[Fact]
	public void AWeaponInSightAndReachIsTakenAndASecondOneAddsAClip()
	{
		ak47PickUp first = null, second = null, third = null;
		ObjectsLevel.Start(() =>
		{
			first = Ak("ak1", 10); second = Ak("ak2", 20);
			// A long rack whose own mesh stays out of sight, and along it a metre apart a pistol, a
			// shotgun and a rifle, each reached only by stepping up to it.
			Ak("rack", 30).GetComponent<BoxCollider>().size = new Vector3(12, 3, 3);
			cz75PickUp cz = World.Item<cz75PickUp>("cz75", ObjectsLevel.root, new Vector3(1.7f, 1.6f, 28.8f), Vector3.one);
			cz.positionInInventory = 5; cz.pickSound = World.Clip("pick"); cz.akObject = cz.transform.GetChild(0).gameObject;
			shotgunPickUp sg = World.Item<shotgunPickUp>("shotgun", ObjectsLevel.root, new Vector3(3.4f, 1.6f, 28.8f), Vector3.one);
			sg.positionInInventory = 6; sg.pickSound = World.Clip("pick"); sg.akObject = sg.transform.GetChild(0).gameObject;
			third = Ak("ak3", 28.8f);
			third.transform.position = new Vector3(5.1f, 1.6f, 28.8f);
			third.GetComponent<BoxCollider>().size = Vector3.one;
			// Checkpoints 1 and 2, with spawn point 2 at the second.
			World.Trigger<saveGame>("1save", ObjectsLevel.root, new Vector3(5, 1, 0), Vector3.one * 2);
			World.Trigger<saveGame>("2save", ObjectsLevel.root, new Vector3(-5, 1, 0), Vector3.one * 2);
			sceneControll sc = World.Find<sceneControll>("sceneControll");
			sc.pointToSpawPlayer = sc.pointToSpawPlayer.Concat(new[] { World.Empty("spawn2", ObjectsLevel.root, new Vector3(-5, 1, 0)) }).ToArray();
			World.Subtitles(ObjectsLevel.root);
		});

		World.WalkTo(0, 8.8f);
		Assert.Equal(1, first.picked);
		Assert.Equal(1, Wm.weaponsList[2]);
		Assert.Equal(2, Wm.currentWeapon);
		Assert.True(Wm.weapons[2].activeInHierarchy);
		Assert.Equal(40, Wm.ak47Bulletsleft);
		Assert.Equal("icon2", World.Texture("weaponIcon"));
		Assert.Equal("digit4", World.Texture("number5"));
		Assert.Equal("digit0", World.Texture("number1"));
		Assert.False(first.akObject.renderer.enabled);
		Assert.False(first.collider.enabled);

		World.WalkTo(0, 18.8f);
		Assert.Equal(1, second.picked);
		Assert.Equal(1, Wm.ak47Clip);
		Assert.Equal(40, Wm.ak47Bulletsleft);
		Assert.Equal("digit1", World.Texture("number6"));

		// In the rack's reach, looking along it: each weapon is seen before its own reach is entered,
		// and comes with its ammo.
		Player.rotation = Quaternion.Euler(0, 90, 0);
		foreach (float x in new[] { 0, 1.7f, 3.4f, 5.1f }) World.WalkTo(x, 28.8f);
		Assert.Equal(new[] { 0, 0, 1, 0, 0, 1, 1 }, Wm.weaponsList);
		Assert.Equal(15, Wm.cz75Bulletsleft);
		Assert.Equal(2, Wm.shotgunBulletsleft);
		Assert.Equal(1, third.picked);
		Assert.Equal(2, Wm.ak47Clip);

		// Saved at checkpoint 1 and loaded there, then saved at checkpoint 2 and loaded there: what
		// was taken before the first stays taken.
		foreach (float x in new[] { 5, -5 })
		{
			World.WalkTo(x, 0);
			Host.StartLevel(2);
			Host.StepSeconds(1.2f);
		}
		Assert.Equal(-5, Player.position.x);
		Assert.Equal(1, first.picked);
		Assert.Equal(1, World.Find<cz75PickUp>("cz75").picked);
		Assert.Equal(1, World.Find<shotgunPickUp>("shotgun").picked);
		Assert.False(first.akObject.renderer.enabled);
		Assert.False(first.collider.enabled);
	}

	[Fact]
	public void AHealthPackIsTakenOnlyOnceThePlayerIsHurt()
	{
		addHealth pack = null;
		ObjectsLevel.Start(() => pack = World.HealthPack(ObjectsLevel.root, new Vector3(0, 1.6f, 10), Vector3.one * 3));
		playerDamageRecevier pdr = Player.GetComponent<playerDamageRecevier>();

		World.WalkTo(0, 8.8f);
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
			zombie = World.Obj("zombie", ObjectsLevel.root, new Vector3(0, 1, 30), typeof(Rigidbody), typeof(CapsuleCollider)).GetComponent<Rigidbody>();
			zombie.tag = "Enemy";
			zombie.useGravity = false;
		});

		zombie.transform.position = new Vector3(0, 1, 10);
		Host.Step(3);
		Assert.False(ak.playerEnter);
		Assert.False(Wm.playerEnteredItem);
		zombie.transform.position = new Vector3(0, 1, 30);

		Player.rotation = Quaternion.Euler(0, 90, 0);
		World.WalkTo(0, 8.8f);
		Assert.True(ak.playerEnter);
		Assert.False(ak.inPlayerSight);
		Assert.Equal(0, ak.picked);
		Assert.Equal(0, Wm.weaponsList[2]);

		World.WalkTo(0, 0);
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
		door = World.Obj("door", ObjectsLevel.root, new Vector3(0, 1, 20), typeof(Animation), typeof(AudioSource)).AddComponent<doorOne>();
		door.doorAnimationOpen = AnimationClip.Create("open", 1);
		door.doorAnimationClose = AnimationClip.Create("close", 1);
		door.animation.AddClip(door.doorAnimationOpen, "open");
		door.animation.AddClip(door.doorAnimationClose, "close");
		door.doorSound = World.Clip("creak");
		door.lockledSoundDoor = World.Clip("locked");
		trigger = World.Trigger<doorTrigger>("doorTrigger", ObjectsLevel.root, new Vector3(0, 1, 18.5f), new Vector3(3, 2, 3));
		trigger.doorObject = door.transform;
		block = World.Trigger<doorTriggerBlockFront>("blockFront", ObjectsLevel.root, new Vector3(0, 1, 23), new Vector3(3, 2, 1));
		block.transform.parent = trigger.transform;
		outside = World.Points("outsideArea", ObjectsLevel.root, new Vector3(0, 0, 45));
		block.outSideAIArea = outside;
	}

	[Fact]
	public void ADoorOpensByItsUseIconClosesByUseAndPlaysLockedWhenLocked()
	{
		ObjectsLevel.Start(Door);
		GUITexture icon = World.Find<GUITexture>("useIcon");
		Assert.False(icon.enabled);

		World.WalkTo(0, 18.5f);
		Assert.True(icon.enabled);
		World.Tap(icon);
		Assert.True(door.animation.IsPlaying("open"));
		Assert.True(trigger.doorOpened);
		Assert.True(block.doorOpened);
		// A press during the swing is ignored by the door and by the flags.
		World.Press("Use");
		Assert.True(trigger.doorOpened && block.doorOpened);
		Host.StepSeconds(1.1f);
		Assert.Equal(1, door.opened);

		World.Press("Use");
		Assert.True(door.animation.IsPlaying("close"));
		Host.StepSeconds(1.1f);
		Assert.Equal(0, door.opened);
		Assert.False(block.doorOpened);
		// A checkpoint now saves the door closed.
		ObjectsLevel.root.BroadcastMessage("fcSaveGame", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("level21020opened", -1));

		door.locked = true;
		World.Press("Use");
		Host.Step(5);
		Assert.Equal(0, door.opened);
		Assert.False(trigger.doorOpened || block.doorOpened);
		Assert.False(door.animation.isPlaying);
		Assert.Equal("locked", door.audio.clip.name);
		Assert.True(door.audio.isPlaying);

		World.WalkTo(0, 0);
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
			GameObject z = World.Obj("giZombie", ObjectsLevel.root, new Vector3(0, 0, 30), typeof(NavMeshAgent), typeof(Animator), typeof(CapsuleCollider));
			z.tag = "Enemy";
			z.AddComponent<Rigidbody>().isKinematic = true;
			ai = z.AddComponent<AIZombieV2>();
			ai.attackSopunds = ai.walkSounds = ai.diedSounds = new[] { World.Clip("growl") };
			ai.playerTransform = ai.playerTarget = ObjectsLevel.player;
			ai.waypointContainer = World.Points("insideArea", ObjectsLevel.root, new Vector3(0, 0, 10));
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
			GameObject lid = World.Obj("box", ObjectsLevel.root, new Vector3(0, 0.5f, 10), typeof(Animation), typeof(AudioSource), typeof(BoxCollider));
			box = lid.AddComponent<openBox>();
			box.rootObject = lid.transform;
			box.doorAnimationOpen = AnimationClip.Create("boxOpen", 1);
			box.doorSound = World.Clip("lid");
			boxTrigger = World.Trigger<OpenBoxTrigger>("boxTrigger", ObjectsLevel.root, new Vector3(0, 1, 8.5f), new Vector3(3, 2, 3));
			boxTrigger.doorObject = lid.transform;
		});
		GUITexture icon = World.Find<GUITexture>("useIcon");

		World.Press("Use");
		Assert.Equal(0, box.toOpen);

		World.WalkTo(0, 8.5f);
		Assert.True(icon.enabled);
		World.Press("Use");
		Assert.True(box.animation.IsPlaying("boxOpen"));
		Assert.False(icon.enabled);
		Host.StepSeconds(1.1f);
		Assert.Equal(1, box.opened);
		Assert.Null(box.GetComponent<BoxCollider>());

		World.Press("Use");
		Host.StepSeconds(1.1f);
		Assert.Equal(1, box.opened);
		Assert.True(boxTrigger.doorOpened);
	}
}
