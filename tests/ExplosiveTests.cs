/*
 * Exercises thrown grenades, wall-placed bombs, barrels, welding bottles, mines and barbed wire in
 * the level that ObjectsLevel.Start builds. Each test hands Start an action that adds its own
 * props under ObjectsLevel.root. Where a test needs saved-game prefs, it also hands Start an
 * action that writes them before the level loads. The helpers Crate, Barrel, Mine and Bottle
 * attach the components and clips each prop needs. Tests then advance simulated time with
 * Host.Step and Host.StepSeconds, move the player with World.WalkTo and World.Press, and assert on
 * component fields, HUD digit textures and PlayerPrefs keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J10 grenade and bomb, J17 barrels, welding bottles, mines, barbed wire and props, in the level
// of ObjectsLevel (PickupDoorTests.cs).
public class ExplosiveTests
{
	/// <summary>
	/// These read ObjectsLevel's statics, which Build reassigns on every Start, so a test must read
	/// them after calling Start rather than cache them beforehand.
	/// </summary>
	static Transform Player { get { return ObjectsLevel.player; } }
	static weaponManager Wm { get { return ObjectsLevel.wm; } }

	/// A game saved with `n` of the weapon in `slot`, held.
	static void SavedGame(int slot, string count, int n)
	{
		World.SavedWeapons(slot, slot);
		// Callers pass the name of the weaponManager field they later assert on: "grenadeLeft"
		// saved as 2 reads back as Wm.grenadeLeft 1 after one throw.
		PlayerPrefs.SetInt(" " + count, n);
	}

	/// <summary>
	/// The velocity is set after the prop exists, so a test can roll it into a barrel (-6 m/s) or
	/// leave it at rest for a blast to push (zero).
	/// </summary>
	static rigidBodyObject Crate(Vector3 at, Vector3 velocity)
	{
		rigidBodyObject prop = World.Crate(ObjectsLevel.root, at);
		prop.rigidbody.velocity = velocity;
		return prop;
	}

	static ExplosionBarrel Barrel(Vector3 at)
	{
		// The rigidbody gives props something to strike; once the barrel is set off, the test that
		// does so expects this rigidbody to be gone.
		GameObject b = World.Obj("barrel", ObjectsLevel.root, at, typeof(Rigidbody), typeof(CapsuleCollider), typeof(MeshRenderer));
		ExplosionBarrel barrel = b.AddComponent<ExplosionBarrel>();
		barrel.explosionSound = World.Clip("boom");
		return barrel;
	}

	static mineObject Mine(Vector3 at)
	{
		// A flat 1 x 0.2 x 1 trigger around a smaller solid body; the body's renderer is what the
		// tests expect to be switched off when the mine goes off.
		mineObject mine = World.Trigger<mineObject>("mine", ObjectsLevel.root, at, new Vector3(1, 0.2f, 1));
		mine.explosionSound = World.Clip("boom");
		mine.impactSounds = new AudioClip[0];
		mine.@object = World.Obj("mineBody", mine.transform, at, typeof(MeshRenderer), typeof(BoxCollider));
		mine.@object.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.1f, 0.5f);
		return mine;
	}

	/// A welding bottle with its gas effect and, on top, its stopper.
	static ExplosionWeldBottle Bottle(Vector3 at)
	{
		GameObject b = World.Obj("weldBottle", ObjectsLevel.root, at, typeof(Rigidbody), typeof(MeshCollider), typeof(MeshRenderer), typeof(AudioSource), typeof(weldingBottleDetails));
		b.audio.clip = World.Clip("hiss");
		ExplosionWeldBottle bottle = b.AddComponent<ExplosionWeldBottle>();
		bottle.explosionSound = World.Clip("boom");
		// toDestroy is the bottle's whole GameObject, not a child.
		bottle.toDestroy = b;
		// The name "ice" is what the stopper test reads back from the bottle's collider once
		// venting starts.
		bottle.iceMaterial = new PhysicMaterial("ice");
		bottle.gasOut = World.Obj("gas", b.transform, at);
		// The stopper sits 0.6 m above the bottle as its child; once shot off, the test expects it
		// to be reparented to the level root and given its own rigidbody.
		bottle.noz = World.Obj("stopper", b.transform, at + new Vector3(0, 0.6f, 0), typeof(BoxCollider));
		bottle.noz.GetComponent<BoxCollider>().size = Vector3.one * 0.2f;
		// The stopper holds the bottle GameObject, not the ExplosionWeldBottle component.
		bottle.noz.AddComponent<weldingBottleStopper>().bottle = b;
		return bottle;
	}

	[Fact]
	public void AGrenadeLeavesTheHandAfterItsDelayAndGoesOffOnWhatItTouchesOnceArmed()
	{
		rigidBodyObject crate = null;
		ExplosionBarrel barrel = null;
		ObjectsLevel.Start(() => { crate = Crate(new Vector3(0, 0.5f, 60), Vector3.zero); barrel = Barrel(new Vector3(3, 1, 60)); },
			() => { SavedGame(3, "grenadeLeft", 2); World.SavedWeapons(3, 1, 3); });
		Assert.True(Wm.weapons[3].activeInHierarchy);
		// number5 is the HUD digit for the held weapon's count: 2 grenades show digit2.
		Assert.Equal("digit2", World.Texture("number5"));
		Host.StepSeconds(1);

		World.Press("Fire1");
		// Nothing has been thrown after 0.9 s, and one grenade exists 0.15 s later, so the throw
		// delay lies between 0.9 and 1.05 s.
		Host.StepSeconds(0.9f);
		Assert.Empty(World.All<mineObject>());
		Host.StepSeconds(0.15f);
		mineObject grenade = World.All<mineObject>().Single();
		// 20 m/s along +z and none along x, because the player looks along +z.
		Assert.Equal(20f, grenade.rigidbody.velocity.z, 3);
		Assert.Equal(0f, grenade.rigidbody.velocity.x, 3);
		Assert.Equal(1, Wm.grenadeLeft);
		Assert.Equal("digit1", World.Texture("number5"));
		Assert.False(grenade.started);

		// Per the grenade prefab's note, it arms 2 s after it appears; 2.5 s later started is
		// true, but it has not yet gone off (picked 0).
		Host.StepSeconds(2.5f);
		Assert.True(grenade.started);
		Assert.Equal(0, grenade.picked);
		Host.StepSeconds(0.6f);
		// picked turns 1 once the armed grenade touches something and goes off; its blast also
		// sets off the barrel 3 m away and throws the crate on along +z.
		Assert.Equal(1, grenade.picked);
		Assert.False(grenade.@object.renderer.enabled);
		Assert.Equal(1, barrel.destroyed);
		Assert.True(crate.rigidbody.velocity.z > 10);

		// The grenade key pressed again while it is held, then the last grenade thrown: the hand
		// goes over to the crowbar, the weapon below it.
		World.Press("Weapon3");
		Host.StepSeconds(1.1f);
		World.Press("Fire1");
		Host.StepSeconds(1.1f);
		Assert.Equal(0, Wm.grenadeLeft);
		Assert.Equal(1, Wm.currentWeapon);
		Assert.True(Wm.weapons[1].activeInHierarchy);
		Assert.False(Wm.weapons[3].activeInHierarchy);
	}

	static void BombRoom()
	{
		// The wall's near face is at z 2 (centre 2.5 minus half its 1 m depth), the z every placed
		// bomb asserts. At 40 m wide, it spans bombs placed at x -12 to 12.
		World.Obj("wall", ObjectsLevel.root, new Vector3(0, 1.5f, 2.5f), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(40, 3, 1);
		// Walking to (5, 0) enters this checkpoint; the tests then expect
		// ActualDataSavePositionPointPlayer to be 1.
		World.Trigger<saveGame>("1save", ObjectsLevel.root, new Vector3(5, 1, 0), Vector3.one * 2);
		World.Subtitles(ObjectsLevel.root);
	}

	[Fact]
	public void ABombPlacedOnAWallArmsComesBackAfterASaveAndItsTripwireSetsItOff()
	{
		ObjectsLevel.Start(BombRoom, () => SavedGame(4, "bombLeft", 2));
		Host.StepSeconds(1);
		World.Press("Fire1");
		Host.StepSeconds(1.1f);
		bompObject bomb = World.All<bompObject>().Single();
		// y 1.6 is the camera height (spawn y 1 plus the 0.6 offset given to World.Player), and z
		// 2 is the wall face straight ahead.
		Assert.Equal(new Vector3(0, 1.6f, 2), bomb.transform.position);
		// The bomb's up vector points back out of the wall, along -z, toward the player.
		Assert.True((bomb.transform.up - Vector3.back).magnitude < 0.001f);
		Assert.Equal(1, Wm.bombLeft);
		Assert.Equal("digit1", World.Texture("number5"));
		Assert.False(bomb.bombActivated);

		World.WalkTo(5, 0);
		// The bomb is not armed right after placing but is 3 s later.
		Host.StepSeconds(3);
		Assert.True(bomb.bombActivated);
		Assert.Equal(0, bomb.picked);
		Assert.Equal(1, PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer"));

		// Reloading level 2 and waiting past the 1 s hand-out restores the bomb at the same spot,
		// still armed, with the count still 1.
		Host.StartLevel(2);
		Host.StepSeconds(2.2f);
		bomb = World.All<bompObject>().Single();
		Assert.Equal(new Vector3(0, 1.6f, 2), bomb.transform.position);
		Assert.True(bomb.bombActivated);
		Assert.Equal(1, Wm.bombLeft);
		playerDamageRecevier pdr = Player.GetComponent<playerDamageRecevier>();
		Assert.Equal(100, pdr.hitPoints);
		Assert.Equal(0, bomb.picked);

		// Standing at the bomb's x, in front of the wall, trips it.
		World.WalkTo(0, -6);
		Assert.Equal(1, bomb.picked);
		// One blast: the bomb's own collider, in its radius, does not set it off again.
		Assert.Single(World.All<AudioSource>(), a => a.name == "TempAudio" && a.clip.name == "boom");
		Assert.False(bomb.renderer.enabled);
		Assert.False(bomb.collider.enabled);
		Assert.InRange(pdr.hitPoints, 1, 99);
		// The player survives the blast and is thrown away from the wall, along -z.
		Assert.True(Player.rigidbody.velocity.z < -1);
	}

	/// A bomb placed on the wall in front of x, beyond the blast of the others; the hand is ready again.
	static void PlaceBomb(float x)
	{
		World.WalkTo(x, 0);
		World.Press("Fire1");
		Host.StepSeconds(2);
	}

	[Fact]
	public void BombsKeepTheirSlotsThroughASaveAfterTheFirstIsSpentAndANewOneTakesAFreeSlot()
	{
		ObjectsLevel.Start(BombRoom, () => SavedGame(4, "bombLeft", 4));
		Host.StepSeconds(1);
		// Four saved bombs; these three take slots 0, 1 and 2 in placing order.
		foreach (float x in new[] { -12f, 0f, 12f }) PlaceBomb(x);
		// The player stands back from the wall for the 3 s the bombs need to arm, as in the
		// single-bomb test.
		World.WalkTo(5, -6);
		Host.StepSeconds(3);
		// The first goes off; then the save point.
		World.WalkTo(-12, -6);
		World.WalkTo(5, 0);
		Host.StepSeconds(3);

		Host.StartLevel(2);
		Host.StepSeconds(2.2f);
		// Each restored bomb is back in its own slot; each goes off cleanly, and a new one takes slot 3.
		bombDynamicContent bdc = bombDynamicContent.bdc;
		// Slot 0 was spent before the save, so it stays empty after the reload.
		Assert.Null(bdc.bombObjects[0]);
		Assert.Equal(new Vector3(0, 1.6f, 2), bdc.bombObjects[1].transform.position);
		Assert.Equal(new Vector3(12, 1.6f, 2), bdc.bombObjects[2].transform.position);
		World.WalkTo(0, -6);
		Assert.False(bdc.bombObjects[1].renderer.enabled);
		Assert.False(bdc.bombObjects[1].collider.enabled);
		GameObject live = bdc.bombObjects[2];
		PlaceBomb(-12);
		// The new bomb leaves the live object in slot 2 in place and takes slot 3, the next index,
		// rather than the free slot 0.
		Assert.Same(live, bdc.bombObjects[2]);
		Assert.Equal(new Vector3(-12, 1.6f, 2), bdc.bombObjects[3].transform.position);
		// bombsInScene keeps each slot's position alongside its object.
		Assert.Equal(new Vector3(-12, 1.6f, 2), bdc.bombsInScene[3]);
		World.WalkTo(12, -6);
		Assert.False(live.renderer.enabled);
	}

	[Fact]
	public void ABombAimedAtNothingInReachIsNotPlacedAndNotSpent()
	{
		// With no builder, nothing lies ahead within wm.range, which Build sets to 2.
		ObjectsLevel.Start(null, () => SavedGame(4, "bombLeft", 2));
		Host.StepSeconds(1);
		World.Press("Fire1");
		Host.StepSeconds(1.5f);
		Assert.Empty(World.All<bompObject>());
		Assert.Equal(2, Wm.bombLeft);
		// A failed placement does not advance the slot index.
		Assert.Equal(0, bombDynamicContent.bdc.bombIndex);
	}

	[Fact]
	public void APropHittingABarrelFastSetsItOffAndItsBlastSetsOffABottleAndAMineAndHurtsAndPushesThePlayer()
	{
		rigidBodyObject crate = null;
		ExplosionBarrel barrel = null;
		ExplosionWeldBottle bottle = null;
		mineObject mine = null;
		ObjectsLevel.Start(() =>
		{
			// The crate starts 15 m behind the barrel and rolls toward it at 6 m/s.
			crate = Crate(new Vector3(0, 0.5f, 45), new Vector3(0, 0, -6));
			barrel = Barrel(new Vector3(0, 1, 30));
			// The bottle 3 m to one side and the mine 3 m ahead lie inside the barrel's blast.
			bottle = Bottle(new Vector3(-3, 1, 30));
			mine = Mine(new Vector3(2, 0.1f, 33));
		});
		// At x 8 the player is close enough to be hurt and is pushed along +x, away from the
		// barrel.
		World.WalkTo(8, 33);
		Assert.Equal(0, barrel.destroyed);

		Host.StepSeconds(1.5f);
		Assert.Equal(1, barrel.destroyed);
		Assert.False(barrel.renderer.enabled);
		// The barrel's rigidbody is removed once it is set off.
		Assert.Null(barrel.rigidbody);
		Assert.Equal(1, bottle.destroy);
		Assert.False(bottle.renderer.enabled);
		Assert.Equal(1, mine.picked);
		Assert.False(mine.@object.renderer.enabled);
		Assert.True(crate.rigidbody.velocity.magnitude > 20);
		Assert.InRange(Player.GetComponent<playerDamageRecevier>().hitPoints, 1, 99);
		Assert.True(Player.rigidbody.velocity.x > 1);

		// Saved at a checkpoint and loaded there, the barrel and the bottle are still saved as spent
		// at the next one.
		ObjectsLevel.root.BroadcastMessage("fcSaveGame", 1);
		ObjectsLevel.root.BroadcastMessage("fcLoadGame", 1);
		// One step between the load and the second save, so the loaded state is in place before it
		// is written again.
		Host.Step();
		ObjectsLevel.root.BroadcastMessage("fcSaveGame", 2);
		// Each key joins the level name, the checkpoint number, the object's id and id2, and a
		// field name; the barrel uses "destroyed" and the bottle "destroy".
		Assert.Equal(1, PlayerPrefs.GetInt(Application.loadedLevelName + 2 + barrel.id + barrel.id2 + "destroyed"));
		Assert.Equal(1, PlayerPrefs.GetInt(Application.loadedLevelName + 2 + bottle.id + bottle.id2 + "destroy"));
		Assert.False(bottle.renderer.enabled);
	}

	[Fact]
	public void ShootingOffABottlesStopperVentsItUntilItIsEmptyAndThenItNoLongerExplodes()
	{
		ExplosionWeldBottle bottle = null;
		ObjectsLevel.Start(() => bottle = Bottle(new Vector3(0, 1, 30)));
		weldingBottleStopper stopper = bottle.noz.GetComponent<weldingBottleStopper>();

		stopper.collider.SendMessage("ApplyDamage", 5f);   // as a pistol's bullet does
		Host.Step(2);
		Assert.Equal(1, stopper.deystoyed);
		Assert.Equal(ObjectsLevel.root, stopper.transform.parent);
		Assert.NotNull(stopper.rigidbody);
		// The force acts along the bottle's local -y, opposite the stopper 0.6 m above it, so the
		// gas drives the bottle away from the open end.
		Assert.Equal(20f, bottle.rigidbody.mass);
		Assert.Equal(new Vector3(0, -45, 0), bottle.constantForce.relativeForce);
		Assert.True(bottle.gasOut.activeInHierarchy);
		Assert.True(bottle.audio.isPlaying);
		Assert.Equal("ice", bottle.collider.sharedMaterial.name);

		// Venting ends within 21 s; then the force is zeroed, and the gas effect and hiss stop.
		Host.StepSeconds(21);
		Assert.Equal(1, bottle.empty);
		Assert.Equal(Vector3.zero, bottle.constantForce.relativeForce);
		Assert.False(bottle.gasOut.activeInHierarchy);
		Assert.False(bottle.audio.isPlaying);
		// Damage well above the pistol's 5 no longer sets off an emptied bottle.
		bottle.collider.SendMessage("ApplyDamage", 50f);
		Host.Step();
		Assert.Equal(0, bottle.destroy);
		Assert.True(bottle.renderer.enabled);
	}

	[Fact]
	public void BarbedWireHurtsAMovingPlayerEveryHalfSecondAndNotAStandingOne()
	{
		barbwire wire = null;
		ObjectsLevel.Start(() => wire = World.Trigger<barbwire>("barbwire", ObjectsLevel.root, new Vector3(0, 1, 50), new Vector3(4, 2, 1)));
		playerDamageRecevier pdr = Player.GetComponent<playerDamageRecevier>();

		// A non-zero velocity is what makes the player count as moving for the wire.
		Player.rigidbody.velocity = new Vector3(0.5f, 0, 0);
		World.WalkTo(0, 50);
		Host.StepSeconds(1);
		// One second at one hit per half second gives about two hits; the 96 to 98 range leaves
		// room for where the first tick falls.
		Assert.InRange(pdr.hitPoints, 96, 98);

		Player.rigidbody.velocity = Vector3.zero;
		int hurt = pdr.hitPoints;
		Host.StepSeconds(1.5f);
		Assert.Equal(hurt, pdr.hitPoints);
		// Standing still stops the damage but not the repeating invoke, which runs while the
		// player is inside.
		Assert.True(wire.IsInvoking("fcSendDamage"));

		World.WalkTo(0, 0);
		// Leaving the trigger cancels the invoke.
		Assert.False(wire.IsInvoking("fcSendDamage"));
	}

	[Fact]
	public void ASlowPropAStrongHitOnTheStopperAndACrateOnTheWireSetNothingOff()
	{
		ExplosionBarrel barrel = null;
		ExplosionWeldBottle bottle = null;
		barbwire wire = null;
		ObjectsLevel.Start(() =>
		{
			// This crate starts 4 m from the barrel at only 1 m/s, too slow to set it off.
			Crate(new Vector3(0, 0.5f, 34), new Vector3(0, 0, -1));
			barrel = Barrel(new Vector3(0, 1, 30));
			bottle = Bottle(new Vector3(-10, 1, 30));
			wire = World.Trigger<barbwire>("barbwire", ObjectsLevel.root, new Vector3(10, 1, 30), new Vector3(4, 2, 1));
			// This crate rolls at 1 m/s from z 28 into the wire at z 30.
			Crate(new Vector3(10, 0.5f, 28), new Vector3(0, 0, 1));
		});

		bottle.noz.collider.SendMessage("ApplyDamage", 16f);
		Host.StepSeconds(2.5f);
		Assert.Equal(0, barrel.destroyed);
		Assert.Equal(0, bottle.noz.GetComponent<weldingBottleStopper>().deystoyed);
		// The bottle was never set venting, so no ConstantForce was ever added.
		Assert.Null(bottle.constantForce);
		Assert.False(bottle.crazyBottle);
		Assert.False(wire.IsInvoking("fcSendDamage"));
		Assert.Equal(100, Player.GetComponent<playerDamageRecevier>().hitPoints);
	}
}
