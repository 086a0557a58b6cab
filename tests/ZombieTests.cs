using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The level pieces the enemy tests share, set as the inspector would: one root, the ground, the
// player (tagged Player, Rigidbody, CapsuleCollider) with its camera, HUD and weapons, the scene
// controller with its ragdoll and hit prefabs, and zombies.
// Layers: 0 the world and the player (what the enemies' masks see), 2 triggers, 8 zombie parts.
static class Enemies
{
	public static Transform root;
	public static playerDamageRecevier player;

	public static T Box<T>(string name, Transform parent, Vector3 at, Vector3 size, int layer = 0, bool trigger = false) where T : Component
	{
		BoxCollider box = World.Add<BoxCollider>(name, parent);
		box.transform.localPosition = at; box.size = size; box.isTrigger = trigger; box.gameObject.layer = layer;
		return typeof(T) == typeof(BoxCollider) ? (T)(Component)box : (T)box.gameObject.AddComponent(typeof(T));
	}

	/// The level root, the ground, the player standing at `at` with its HUD, and the scene controller.
	public static void Level(Vector3 at)
	{
		root = new GameObject("level").transform;
		World.Ground(root);
		Camera cam = World.Player(root, at + Vector3.up, 0.6f, typeof(FPSWalkerTouch), typeof(playerDamageRecevier));
		player = cam.transform.parent.GetComponent<playerDamageRecevier>();
		World.FullHealth(player, cam);
		World.Weapons(cam);
		World.Blood(root);
		// The in-game menu (J21) only lends its instance and fields here.
		World.Menu(root, World.HealthBar(root).pauseButton).enabled = false;

		sceneControll sc = World.Control(root, cam, player.transform, player.transform.position);
		World.Hits(sc, "blood", "concrete");
		sc.zombieRagddols = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			ragdollDestroy r = World.Add<ragdollDestroy>("ragdoll" + i, null, typeof(SkinnedMeshRenderer));
			r.rootGameOBject = r.gameObject;
			sc.zombieRagddols[i] = Host.Prefab(r.gameObject);
		}
	}

	/// A zombie with its body and head hit zones, in a holder at `at` that keeps its checkpoint state;
	/// its name's first two letters pick its ragdoll. In an area it sleeps (disableAIScript) until the
	/// area wakes it, and has hands, a sight zone and a skin the area shows and hides.
	public static AIZombieV2 Zombie(string name, Transform group, Vector3 at, Transform waypoints, bool inArea = true)
	{
		Transform holder = World.Obj("zombie", group, at, typeof(AIZombieSaveState)).transform;
		Animator anim = World.Add<Animator>(name, holder, typeof(NavMeshAgent), typeof(AIZombieV2), typeof(Rigidbody));
		if (inArea) anim.gameObject.AddComponent<disableAIScript>();
		anim.transform.position = at;
		anim.gameObject.layer = 8;
		anim.GetComponent<Rigidbody>().isKinematic = true;
		anim.GetComponent<NavMeshAgent>().stoppingDistance = 1.5f;
		AIZombieV2 z = anim.GetComponent<AIZombieV2>();
		z.mask = 1;
		z.waypointContainer = waypoints;
		z.playerTarget = z.playerTransform = player.transform;
		z.attackSopunds = new[] { World.Clip("attack") };
		z.walkSounds = new[] { World.Clip("walk") };
		z.diedSounds = new[] { World.Clip("died") };
		z.skinTexture = World.Tex("skin" + name);
		Box<damegeRecevier>("body", z.transform, new Vector3(0, 1, 0), new Vector3(0.6f, 1.2f, 0.4f), 8).tag = "Enemy";
		Box<damegeRecevier>("head", z.transform, new Vector3(0, 1.75f, 0), new Vector3(0.3f, 0.3f, 0.3f), 8).headPart = true;
		if (!inArea) return z;
		Box<enemyHands>("hands", z.transform, new Vector3(0, 1.3f, 0.4f), new Vector3(0.6f, 0.2f, 0.2f), 2, true);
		Box<triggerEnterAI>("sight", z.transform, Vector3.zero, new Vector3(3, 3, 3), 2, true);
		World.Add<qualitySettingsObjects>("skin", z.transform, typeof(SkinnedMeshRenderer));
		return z;
	}

	/// A weapon's hit: the message a bullet's ray sends to the collider it hits.
	public static void Shoot(AIZombieV2 z, string part, float damage)
	{
		z.transform.Find(part).SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
	}

	public static void MovePlayer(Vector3 at) { player.transform.position = at + Vector3.up; }
}

// J13: AIZombieV2 woken by its area, on its waypoints, chasing and biting the player, shot to death.
// J14: the older AiZombie; the horde of ZombieCreator and ZombieBasicBehavior.
public class ZombieTests
{
	AIZombieV2 zombie;

	// The player stands at `at`; the zombie at the origin faces +z, its waypoints ahead of it, in an
	// area 30 wide around it that shows it a second after waking it; a wall across the area at z = -8
	// hides what is behind it, and a crate lies in the area.
	void Build(Vector3 at)
	{
		World.Reset();
		Host.Build(() =>
		{
			Enemies.Level(at);
			Transform group = new GameObject("zombies").transform;
			group.parent = Enemies.root;
			zombie = Enemies.Zombie("giZombie", group, Vector3.zero, World.Points("waypoints", Enemies.root, new Vector3(0, 0, 2), new Vector3(0, 0, 10)));
			AIAreaTrigger area = Enemies.Box<AIAreaTrigger>("area", Enemies.root, new Vector3(0, 1, 0), new Vector3(30, 4, 30), 2, true);
			area.enemyGroup = group.gameObject;
			area.activeRenderDelay = 1;
			Enemies.Box<BoxCollider>("wall", Enemies.root, new Vector3(0, 2, -8), new Vector3(30, 4, 1));
			Enemies.Box<Rigidbody>("crate", Enemies.root, new Vector3(5, 0.5f, -3), Vector3.one).isKinematic = true;
		});
		Host.Step(2);
	}

	NavMeshAgent Agent { get { return zombie.GetComponent<NavMeshAgent>(); } }
	Animator Anim { get { return zombie.GetComponent<Animator>(); } }
	Renderer Skin { get { return zombie.transform.Find("skin").renderer; } }

	[Fact]
	public void TheAreaWakesTheZombieWhichPatrolsChasesAndBitesThePlayerWhileItsAttackCurveRuns()
	{
		Build(new Vector3(0, 0, -25));
		// A crate lies in the area: only the player wakes it.
		Assert.False(zombie.enabled);
		Assert.False(Agent.enabled);
		Assert.False(zombie.transform.Find("body").GetComponent<Collider>().enabled);

		// Into the area, behind the zombie: it wakes and walks from waypoint to waypoint.
		Enemies.MovePlayer(new Vector3(0, 0, -12));
		HashSet<Transform> targets = new HashSet<Transform>();
		float stride = 0;
		for (int i = 0; i < 110; i++)
		{
			Vector3 was = zombie.transform.position;
			Host.Step();
			stride = Mathf.Max(stride, Vector3.Distance(was, zombie.transform.position));
			if (zombie.target != null) targets.Add(zombie.target);
		}
		// The checkpoint load a second after the start (nothing saved: it stays where it is) left it
		// where it had walked to, without a jump.
		Assert.InRange(stride, 0.01f, 0.1f);
		Assert.True(zombie.enabled && Agent.enabled && zombie.activeAIArea);
		Assert.True(zombie.transform.Find("body").GetComponent<Collider>().enabled && Skin.enabled);
		Assert.Equal(25, zombie.transform.Find("hands").GetComponent<enemyHands>().damage);
		Assert.Equal(2, zombie.waypoints.Length);
		Assert.Equal(2, targets.Count);
		Assert.Subset(new HashSet<Transform>(zombie.waypoints), targets);
		Assert.True(zombie.target.position == Agent.destination);
		Assert.False(zombie.followPlayer);

		// In front of it: it chases (the agent heads for the player) and attacks in reach.
		Vector3 ahead = zombie.transform.position + zombie.transform.forward * 7;
		Enemies.MovePlayer(new Vector3(ahead.x, 0, ahead.z));
		Host.Step(5);
		Assert.True(zombie.followPlayer);
		Assert.Same(Enemies.player.transform, zombie.target);
		Assert.True(Enemies.player.transform.position == Agent.destination);
		// A paused frame (no time passes) leaves its agent a real velocity.
		Time.timeScale = 0;
		Host.Step();
		Assert.False(float.IsNaN(Agent.velocity.x));
		Time.timeScale = 1;
		Host.StepSeconds(2.5f);
		// It keeps to the ground, though the player's pivot stands 1 above it.
		Assert.Equal(0f, zombie.transform.position.y);
		Assert.True(zombie.AIAttack);
		Assert.True(Anim.GetBool("Attack"));
		Assert.Equal(3, zombie.AIState);
		// The attack clip's curve (the host sets it, as the clip would) has not reached its bite yet: no harm.
		Assert.Equal(100, Enemies.player.hitPoints);
		Anim.SetFloat("attackAnimation", 0.9f);
		Host.Step(2);
		Assert.True(Enemies.player.hitPoints < 100);
		Anim.SetFloat("attackAnimation", 0f);
		int hurt = Enemies.player.hitPoints;

		// Out of the area the group sleeps; back in, it wakes and bites again.
		Enemies.MovePlayer(new Vector3(0, 0, -25));
		Host.Step(2);
		Assert.False(zombie.enabled || Agent.enabled || zombie.activeAIArea);
		Assert.False(zombie.transform.Find("head").GetComponent<Collider>().enabled);
		// In and out again within the area's delay: it stays hidden.
		Enemies.MovePlayer(new Vector3(0, 0, -12));
		Host.Step(5);
		Enemies.MovePlayer(new Vector3(0, 0, -25));
		Host.StepSeconds(1.5f);
		Assert.False(Skin.enabled);
		ahead = zombie.transform.position + zombie.transform.forward * 1.5f;
		Enemies.MovePlayer(new Vector3(ahead.x, 0, ahead.z));
		Anim.SetFloat("attackAnimation", 0.9f);
		Host.Step(6);
		Assert.True(zombie.enabled && zombie.AIAttack);
		Assert.True(Enemies.player.hitPoints < hurt);
	}

	[Fact]
	public void ShotsOnBodyAndHeadTakeItsHitPointsAndAtZeroItsRagdollTakesItsPlaceInItsSkin()
	{
		Build(new Vector3(0, 0, -12));
		Host.Step(10);
		Enemies.Shoot(zombie, "body", 30);
		Assert.Equal(70, zombie.hitPoints);
		// A head shot takes its rolled share of the hit points (all, 1/2, 1/3 or 1/4, with 10% more),
		// whatever the weapon's damage.
		float share = zombie.transform.Find("head").GetComponent<damegeRecevier>().damageToApply;
		Assert.Contains(share, new[] { 100f, 55f, 100f / 3 * 1.1f, 27.5f });
		Enemies.Shoot(zombie, "head", 10);
		Assert.Equal(Mathf.Max(0, (int)(70 - share)), zombie.hitPoints);
		while (zombie.hitPoints > 0) Enemies.Shoot(zombie, "head", 10);
		Enemies.Shoot(zombie, "body", 30);
		Assert.Equal(1, zombie.transform.parent.GetComponent<AIZombieSaveState>().killed);
		Vector3 at = zombie.transform.position;
		Host.Step();

		Assert.True(zombie == null);
		// Dead, it ignored the last shot: one ragdoll, the "gi" one, where it fell, in its skin.
		ragdollDestroy ragdoll = World.All<ragdollDestroy>().Single();
		Assert.Equal("ragdoll0(Clone)", ragdoll.name);
		Assert.True(ragdoll.transform.position == at);
		Assert.Equal("skingiZombie", ragdoll.renderer.material.mainTexture.name);
		Assert.Equal("died", World.Find<AudioSource>("TempAudio").clip.name);
	}

	// J14: the older zombie on its waypoints, after the player in its sight, shot.
	[Fact]
	public void TheOlderZombiePatrolsFollowsThePlayerInItsSightAndDiesToItsDamage()
	{
		AiZombie old = null;
		World.Reset();
		Host.Build(() =>
		{
			Enemies.root = new GameObject("level").transform;
			old = World.Add<AiZombie>("oldZombie", Enemies.root, typeof(NavMeshAgent), typeof(AudioSource));
			old.waypointContainer = World.Points("waypoints", Enemies.root, new Vector3(0, 0, 0), new Vector3(12, 0, 0), new Vector3(12, 0, 12));
			old.playerTarget = World.Add<CapsuleCollider>("player", Enemies.root, typeof(Rigidbody)).transform;
			old.playerTarget.tag = "Player";
			old.playerTarget.position = new Vector3(0, 0, -50);
			old.playerTarget.rigidbody.isKinematic = true;
			Enemies.Box<triggerEnterAI>("sight", old.transform, Vector3.zero, new Vector3(6, 3, 6), 2, true);
			old.zombieSoundsWalk = new[] { World.Clip("w0"), World.Clip("w1"), World.Clip("w2"), World.Clip("w3") };
			old.AiWarnedSounds = new[] { World.Clip("warned") };
			old.AiAttackSounds = new[] { World.Clip("attack") };
		});
		List<Transform> visited = new List<Transform>();
		for (int i = 0; i < 800; i++)
		{
			Host.Step();
			if (visited.LastOrDefault() != old.target) visited.Add(old.target);
		}
		// Each point is left for another once the zombie gets within 6 of it: all three in turn.
		Assert.True(visited.Count >= 4);
		Assert.Equal(3, visited.Distinct().Count());
		Assert.All(visited, t => Assert.Contains(t, old.waypoints));
		Assert.True(old.GetComponent<NavMeshAgent>().destination == old.target.position);

		// The player steps into its sight zone in the open: it follows him and, in reach, attacks.
		old.playerTarget.position = old.transform.position + old.transform.forward * 2;
		Host.Step(20);
		Assert.Same(old.playerTarget, old.target);
		Assert.True(old.GetComponent<NavMeshAgent>().destination == old.playerTarget.position);
		Host.Step(5);
		Assert.True(old.AIAttack);
		Assert.Equal(3, old.AIState);
		Assert.Equal("attack", old.audio.clip.name);
		// Out of reach, it stops attacking.
		old.playerTarget.position = new Vector3(0, 0, -50);
		Host.StepSeconds(2);
		Assert.False(old.AIAttack);
		// Out of its sight past its timeout, it gives up and goes back to its patrol point.
		Host.StepSeconds(4);
		Assert.Equal(1, old.AIState);
		Assert.Same(old.waypoints[old.indexPointToGo], old.target);

		// A hit that does not kill alerts it; the next kills it.
		old.SendMessage("ApplyDamage", 60f);
		Host.Step(20);
		Assert.Equal(40, old.hitPoints);
		Assert.True(old.AIWarned && old.AiSeeTarget);
		Assert.Equal("warned", old.audio.clip.name);
		old.SendMessage("ApplyDamage", 60f);
		Assert.True(old != null);
		Host.Step();
		Assert.True(old == null);
	}

	static readonly string[] Clips = { "idle", "shamble", "walk", "fallToFace", "beginToCrawl", "crawl", "standUp", "fallBack", "hit1", "hit2", "attack1", "attack2", "run" };

	static ZombieBasicBehavior HordeZombie()
	{
		GameObject model = Host.Prefab(new GameObject("zombieModel"));
		model.AddComponent<Animation>();
		ZombieBasicBehavior z = World.Add<ZombieBasicBehavior>("hordeZombie", null, typeof(BoxCollider), typeof(Rigidbody));
		z.rigidbody.isKinematic = true;
		z.createThis = new[] { model };
		z.myBoxCollider = z.GetComponent<BoxCollider>();
		z.blood = Host.Prefab(new GameObject("blood"));
		return z;
	}

	static void Play(ZombieBasicBehavior z) { Assert.True(z.Zombie.animation.IsPlaying(Clips[z.zombieState]), Clips[z.zombieState]); }

	[Fact]
	public void TheHordeCreatorSpawnsZombiesThatWalkThenPlayTheStatesTheyChangeTo()
	{
		ZombieCreator creator = null;
		World.Reset();
		Host.Build(() =>
		{
			creator = World.Add<ZombieCreator>("creator");
			creator.createThis = new[] { Host.Prefab(HordeZombie().gameObject) };
		});
		Host.StepSeconds(1.5f);
		ZombieBasicBehavior[] horde = World.All<ZombieBasicBehavior>();
		Assert.InRange(horde.Length, 2, 3);
		foreach (ZombieBasicBehavior z in horde)
		{
			Assert.Equal(2, z.zombieState);
			Assert.Same(z.transform, z.Zombie.transform.parent);
			Play(z);
			Assert.InRange(z.transform.position.x, -5, 5);
			Assert.InRange(z.transform.position.z, 0.01f, 0.5f);
		}
		HashSet<int> states = new HashSet<int>();
		for (int i = 0; i < 300; i++)
		{
			Host.Step();
			foreach (ZombieBasicBehavior z in horde) { Play(z); states.Add(z.zombieState); }
		}
		Assert.True(states.Count >= 3);
		Assert.True(World.All<ZombieBasicBehavior>().Length > 25);
	}

	[Fact]
	public void AHordeZombieAttacksABarrierAndFallsAtItsThirdBlastWhileOtherThingsLeaveItBe()
	{
		ZombieBasicBehavior z = null;
		World.Reset();
		Host.Build(() => z = HordeZombie());
		Host.Step(2);
		BoxCollider thing = Enemies.Box<BoxCollider>("thing", null, new Vector3(0, 0, 3), Vector3.one, 0, true);
		// Touched by something untagged (each touch comes as the thing moves onto the walking zombie).
		System.Action touch = () => { thing.transform.position = z.transform.position; Host.Step(); thing.transform.position = new Vector3(0, 0, -50); Host.Step(); };
		touch();
		Assert.Equal(2, z.zombieState);
		thing.tag = "barrier";
		touch();
		Assert.Contains(z.zombieState, new[] { 10, 11 });
		Play(z);

		thing.tag = "explo";
		touch();
		Assert.Equal(2, z.HP);
		Assert.Contains(z.zombieState, new[] { 8, 9 });
		Play(z);
		// The next blast past its 0.7 s of hit protection.
		Host.StepSeconds(0.7f);
		touch();
		Assert.Equal(1, z.HP);
		touch();
		Assert.Equal(7, z.zombieState);
		Host.Step(2);
		Play(z);
		Assert.Equal(3, World.Clones("blood").Length);
		Host.StepSeconds(1.5f);
		Assert.True(z == null);
	}
}
