/*
 * Tests the sentry turret and the arena controller by building small scenes through the World,
 * Host and Enemies helpers, stepping frames and asserting on component fields. Turret builds the
 * gun with its head, top, tube, flash, four barrels and a wake zone, then runs the optional `more`
 * callback inside the same build so extra targets and walls exist before the first frame. Arena
 * optionally stores a best time, spawns the zombie grid and steps 7.5 s before any kill. The
 * fields gun, arena and horde are assigned inside the build callbacks, so a test must call its
 * builder before reading them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J15 the enemy sentry turret; J22 the arena's kill count, time and best time.
public class TurretArenaTests
{
	/// <summary>
	/// Assigned inside the build callback; `more` runs after it is set up, so callbacks may replace
	/// its targets.
	/// </summary>
	sentryGunAI gun;

	// The turret at the origin (layer 9, its mask sees layer 0), its head 1 up with four barrels
	// level with it, its wake zone 20 wide; the player at `at`, its first target.
	void Turret(Vector3 at, System.Action more = null)
	{
		World.Reset();
		Host.Build(() =>
		{
			Enemies.Level(at);
			gun = World.Add<sentryGunAI>("sentryGun", Enemies.root, typeof(AudioSource));
			gun.gameObject.layer = 9;
			gun.mask = 1;
			gun.fireSoundClip = World.Clip("fire");
			gun.headRotate = World.Empty("head", gun.transform, Vector3.up).gameObject;
			gun.topPart = World.Add<MeshRenderer>("top", gun.headRotate.transform, typeof(MeshCollider)).transform;
			gun.topPart.gameObject.layer = 9;
			gun.tube = World.Add<MeshRenderer>("tube", gun.headRotate.transform).transform;
			gun.muzzleFlash = World.Add<MeshRenderer>("flash", gun.headRotate.transform).gameObject;
			gun.muzzleFlash.renderer.enabled = false;
			gun.camaraPoint = World.Empty("cameraPoint", gun.transform, new Vector3(0, 1.1f, 0));
			for (int i = 0; i < 4; i++)
			{
				Transform barrel = World.Empty("barrel" + i, gun.headRotate.transform);
				barrel.localRotation = Quaternion.Euler(90, 0, 0);
				// Fills slots 0 to 3; the first test reads barrel 0's forward as the turret's aim.
				gun.startFirePoints[i] = barrel.gameObject;
			}
			gun.AITargetsEnemies = gun.transform;
			gun.targets = new[] { Enemies.player.transform };
			// The zone is 20 wide around the origin, so a player at z -25 is outside it and one at
			// (6, 0, 3) is inside.
			Enemies.Box<sentryGunAITriggerActive>("zone", gun.transform, Vector3.zero, new Vector3(20, 4, 20), 2, true);
			if (more != null) more();
		});
		Host.Step(2);
	}

	/// <summary>
	/// Concrete hit effects left by the turret's shots; a count that stops growing means it stopped
	/// firing.
	/// </summary>
	int Hits { get { return World.Clones("concrete").Length; } }

	[Fact]
	public void TheTurretWakesForThePlayerTurnsAndFiresAtHimAndStopsWhenHeDies()
	{
		Turret(new Vector3(0, 0, -25));
		Host.Step(10);
		Assert.False(gun.playerEnter);
		Assert.Equal(500, gun.bulletsLeft);

		Enemies.MovePlayer(new Vector3(6, 0, 3));
		Host.StepSeconds(1);
		Assert.True(gun.playerEnter && gun.canFire);
		Assert.Same(Enemies.player.transform, gun.target);
		Vector3 aim = gun.startFirePoints[0].transform.forward;
		Assert.True(Vector3.Angle(aim, new Vector3(6, 0, 3)) < 1, aim.ToString());
		// Its top pitches down to the player's centre, seen from 1.1 up (MathfX.uhelX).
		Vector3 p = Enemies.player.transform.position, eye = new Vector3(0, 1.1f, 0);
		// Compared to two decimal places; a positive x angle is the top pitching down toward the
		// player.
		Assert.Equal(Mathf.Asin((eye.y - p.y) / Vector3.Distance(eye, p)) * Mathf.Rad2Deg, gun.topPart.localEulerAngles.x, 2);
		Assert.True(gun.bulletsLeft < 500);
		Assert.True(Enemies.player.hitPoints <= 100 - 8 * 2);
		Assert.True(gun.audio.isPlaying && gun.audio.loop);
		Assert.True(Hits > 0);

		while (Enemies.player.hitPoints > 0) Host.Step();
		Host.StepSeconds(0.2f);
		Assert.True(gun.deactive);
		Assert.Equal(0, gun.bulletsLeft);
		Assert.False(gun.audio.enabled);
		int hits = Hits;
		Host.StepSeconds(1);
		Assert.Equal(hits, Hits);
	}

	[Fact]
	public void OnlyThePlayerWakesTheTurretAndItAimsAtTheClosestTargetInSight()
	{
		// Filled in by the build callback, which runs inside Turret.
		Transform hidden = null, far = null;
		Turret(new Vector3(0, 0, -25), () =>
		{
			Enemies.Box<Rigidbody>("crate", Enemies.root, new Vector3(3, 0.5f, -3), Vector3.one).isKinematic = true;
			hidden = Enemies.Box<BoxCollider>("hiddenTarget", Enemies.root, new Vector3(-4, 1, 0), Vector3.one).transform;
			Enemies.Box<BoxCollider>("wall", Enemies.root, new Vector3(-2, 2, 0), new Vector3(0.5f, 4, 4));
			far = Enemies.Box<BoxCollider>("farTarget", Enemies.root, new Vector3(0, 1, 9), Vector3.one).transform;
			gun.targets = new[] { hidden, far, Enemies.player.transform };
		});
		Host.Step(10);
		Assert.False(gun.playerEnter);
		Assert.Null(gun.target);

		// In the zone but behind the wall: the closest target in sight is the far one.
		Enemies.MovePlayer(new Vector3(-5, 0, 1));
		Host.Step(10);
		Assert.True(gun.playerEnter);
		Assert.Same(far, gun.target);
		Assert.True(gun.bulletsLeft < 500);
		Assert.Equal(100, Enemies.player.hitPoints);
		// At (6, 0, 0) the player is 6 away and in sight, nearer than the far target at 9, so he
		// becomes the target.
		Enemies.MovePlayer(new Vector3(6, 0, 0));
		Host.Step(10);
		Assert.Same(Enemies.player.transform, gun.target);
		Assert.True(Enemies.player.hitPoints < 100);
	}

	arenaControll arena;
	AIZombieV2[] horde;

	// The arena: its timer text and 60 zombies, awake, that report their death to it.
	void Arena(float best)
	{
		World.Reset();
		// A best of 0 leaves the key unset, the first-run case.
		if (best > 0) PlayerPrefs.SetFloat("DataBestTime", best);
		Host.Build(() =>
		{
			Enemies.Level(new Vector3(0, 0, -20));
			arena = World.Add<arenaControll>("arena", Enemies.root);
			arena.gText = World.Add<GUIText>("arenaText", Enemies.root);
			Transform points = World.Points("waypoints", Enemies.root, new Vector3(0, 0, 5), new Vector3(10, 0, 5));
			// Ten per row, 3 apart: zombie 37 stands at x 7 % 10 * 3 = 21 and z 10 + 3 * 3 = 19.
			horde = Enumerable.Range(0, 60).Select(i => Enemies.Zombie("fa" + i, Enemies.root, new Vector3(i % 10 * 3, 0, 10 + i / 10 * 3), points, false)).ToArray();
			foreach (AIZombieV2 z in horde) z.transform.parent.GetComponent<AIZombieSaveState>().demo2 = true;
		});
		Host.StepSeconds(7.5f);
	}

	void Kill(int from, int to) { for (int i = from; i < to; i++) Enemies.Shoot(horde[i], "body", 100); }

	[Fact]
	public void EachKilledZombieCountsAndTheSixtiethShowsTheTimeAndSavesTheNewBest()
	{
		Arena(100);
		// The text is the time, spaces, then the kill count, empty while nothing is killed.
		Assert.Equal("00:02   ", arena.gText.text);
		Kill(0, 59);
		Host.Step();
		Assert.Equal(59, arena.countZombies);
		Assert.Equal("00:02   59", arena.gText.text);
		Assert.False(arena.stopCount);
		Assert.Equal(100, PlayerPrefs.GetFloat("DataBestTime"));

		Kill(59, 60);
		Assert.True(arena.stopCount);
		// The 2-second run beats the stored 100, so it is saved.
		Assert.Equal(2, PlayerPrefs.GetFloat("DataBestTime"));
		Host.StepSeconds(1.2f);
		// The old best of 100 seconds shows as 01:40.
		Assert.Equal("Your time: 00:02    \nThe last best time: 01:40    ", arena.gText.text);
		Assert.True(Enemies.player.rigidbody.isKinematic);
	}

	[Fact]
	public void TheFirstRunIsSavedAsTheBestButASlowerOneIsNot()
	{
		Arena(0);
		Kill(0, 60);
		Assert.Equal(2, PlayerPrefs.GetFloat("DataBestTime"));

		Arena(1);
		Kill(0, 60);
		Assert.True(arena.stopCount);
		// A 2-second run is slower than the stored 1, so the best stays.
		Assert.Equal(1, PlayerPrefs.GetFloat("DataBestTime"));
		Host.StepSeconds(1.2f);
		Assert.EndsWith("The last best time: 00:01    ", arena.gText.text);
	}
}
