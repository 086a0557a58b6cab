using System.Linq;
using UnityEngine;
using Xunit;

/// The part of a level that checkpoints and subtitles share, as the inspector sets it: one root
/// with sceneControll (spawn points 0 and 1), the player (no gravity, at the height of its camera,
/// looking along +z), the subtitle GUITexts, the text reader and a checkpoint at x 10.
static class SaveLevel
{
	public static Transform root, player;
	public static Camera camera;
	public static sceneControll control;

	/// A fresh world with the keys New Game leaves.
	public static void NewGame()
	{
		World.Reset();
		PlayerPrefs.SetInt("continuePlayData", 1);
		PlayerPrefs.SetInt("showContinueData", 1);
	}

	public static void Base()
	{
		root = new GameObject("level").transform;
		camera = World.Player(root, Vector3.zero, 0);
		player = camera.transform.parent;
		player.rigidbody.useGravity = false;
		control = World.Control(root, camera, player, Vector3.zero, new Vector3(20, 0, 0));
		World.Subtitles(root);
		Trigger<saveGame>("1saveGame", 10, 0);
	}

	/// A 2x2x2 trigger box at (x, 0, z) carrying the script T.
	public static T Trigger<T>(string name, float x, float z) where T : Component
	{
		return World.Trigger<T>(name, root, new Vector3(x, 0, z), Vector3.one * 2);
	}
}

// J19: checkpoints (saveGame -> fcSaveGame, sceneControll -> fcLoadGame), the level exit, PlayerPrefsX.
public class CheckpointTests
{
	static readonly AudioClip clip = World.Clip("sound");

	static void Level(int index)
	{
		SaveLevel.Base();
		Transform root = SaveLevel.root;
		SaveLevel.player.gameObject.AddComponent<playerDamageRecevier>().hitPoints = 100;
		World.Weapons(SaveLevel.camera);
		World.Icon(root);
		World.Digits(root);

		// Pickups tagged Item, taken by standing in front of them (z 3.6) looking at them.
		cz75PickUp pistol = World.Item<cz75PickUp>("cz75PickUp", root, new Vector3(5, 0, 5), Vector3.one * 2);
		pistol.positionInInventory = 5;
		pistol.pickSound = clip;
		pistol.akObject = pistol.transform.GetChild(0).gameObject;
		crowbarPickUp crowbar = World.Item<crowbarPickUp>("crowbarPickUp", root, new Vector3(15, 0, 5), Vector3.one * 2);
		crowbar.pickSound = clip;
		crowbar.gameObject.AddComponent<MeshRenderer>();

		World.Crate(root, new Vector3(30, 0, 10)).rigidbody.useGravity = false;

		// A sleeping zombie: the AI is switched off by disableAIScript; its body part takes hits.
		AIZombieSaveState zombie = World.Add<AIZombieSaveState>("zombie", root);
		zombie.transform.position = new Vector3(40, 0, 10);
		AIZombieV2 ai = World.Add<AIZombieV2>("giZombie", zombie.transform, typeof(NavMeshAgent), typeof(Animator), typeof(disableAIScript));
		ai.waypoints = new[] { zombie.transform };
		ai.diedSounds = new[] { clip };
		World.Add<BoxCollider>("zombieBody", ai.transform, typeof(damegeRecevier));
		SaveLevel.control.zombieRagddols = new[] { new GameObject("giRagdoll") };

		SaveLevel.Trigger<nextLevelLoad>("1levelExit", 50, 0).nextSceneToLoad = index + 1;
	}

	static void Start()
	{
		SaveLevel.NewGame();
		World.Play(3, Level, 1.1f);
	}

	static void PushCrate()
	{
		Rigidbody crate = World.Find<Rigidbody>("crate");
		crate.velocity = new Vector3(0, 0, 5);
		Host.StepSeconds(0.2f);
		crate.velocity = Vector3.zero;
	}

	[Fact]
	public void ACheckpointBringsBackWhatItSavedFromTheSavePointAndFromContinue()
	{
		Start();
		Assert.Equal(new Vector3(30, 0, 10), World.Find<Transform>("crate").position);
		Assert.Equal(1, World.All<cz75PickUp>().Length);
		Assert.Equal(1, World.All<AIZombieSaveState>().Length);
		Assert.Equal(new int[7], weaponManager.wm.weaponsList);

		// Before the checkpoint: the pistol taken, the crate pushed, the zombie killed.
		World.WalkTo(5, 3.6f, 0);
		Assert.Equal(1, weaponManager.wm.weaponsList[5]);
		PushCrate();
		Vector3 saved = World.Find<Transform>("crate").position;
		Assert.NotEqual(new Vector3(30, 0, 10), saved);
		World.Find<damegeRecevier>("zombieBody").SendMessage("ApplyDamage", 150f);
		Host.Step(2);
		Assert.Equal(1, World.Find<AIZombieSaveState>("zombie").killed);

		World.WalkTo(10, 0, 0);
		Host.StepSeconds(0.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer"));
		Assert.Equal(3, PlayerPrefs.GetInt("DataActualSceneIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("level31saveGame"));
		Assert.Equal(1, PlayerPrefs.GetInt("loadSavePoint1Data"));

		// After it: the crowbar taken, the crate pushed again.
		World.WalkTo(15, 3.6f, 0);
		Assert.Equal(1, weaponManager.wm.weaponsList[1]);
		PushCrate();

		foreach (string[] clicks in new[] { new[] { "play", "loadGame", "loadGame1" }, new[] { "play", "continue" } })
		{
			World.MainMenu(clicks);
			Host.StepSeconds(1.1f);
			Assert.Equal("level3", Application.loadedLevelName);
			Assert.Equal(clicks.Length == 2 ? 1 : 0, PlayerPrefs.GetInt("continuePlayData"));
			Assert.Equal(saved, World.Find<Transform>("crate").position);
			Assert.Equal(1, World.Find<cz75PickUp>("cz75PickUp").picked);
			Assert.Equal(1, World.All<crowbarPickUp>().Length);
			Assert.Equal(0, World.All<AIZombieSaveState>().Length);
			Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 0 }, weaponManager.wm.weaponsList);
			Assert.Equal(15, weaponManager.wm.cz75Bulletsleft);
			Assert.Equal(5, weaponManager.wm.currentWeapon);
			Assert.True(World.Find<Transform>("cz75").gameObject.activeInHierarchy);
			Assert.Equal("icon5", World.Texture("weaponIcon"));
		}
	}

	[Fact]
	public void TheLevelExitSavesAndGoesThroughTheLoadingScreenToTheNextLevelWithTheWeapons()
	{
		Start();
		World.WalkTo(5, 3.6f, 0);
		World.WalkTo(50, 0, 0);
		Assert.Equal(1, PlayerPrefs.GetInt("continuePlayData"));
		Assert.Equal(0, PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer"));
		Assert.Equal(4, PlayerPrefs.GetInt("DataActualSceneIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("level31levelExit"));

		for (int i = 0; i < 50 && Application.loadedLevelName == "level3"; i++) Host.Step();
		Assert.Equal("loadingScreen", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("levelToLoadData"));
		Host.Step();
		Assert.Equal("level4", Application.loadedLevelName);
		Host.StepSeconds(1.1f);
		Assert.Equal(1, weaponManager.wm.weaponsList[5]);
		Assert.Equal(15, weaponManager.wm.cz75Bulletsleft);
	}

	// Playing on from a loaded save point (continue off) in scene 4, with the record at point 2 of
	// scene 3: the first checkpoint, or the exit, of the later scene moves the record on.
	[Fact]
	public void ALaterScenesFirstCheckpointOrExitMovesTheRecordOn()
	{
		foreach (float x in new[] { 10f, 50f })
		{
			World.Reset();
			PlayerPrefs.SetInt("continuePlayData", 0);
			PlayerPrefs.SetInt("ActualDataSavePositionPointPlayer", 2);
			PlayerPrefs.SetInt("DataActualSceneIndex", 3);
			World.Play(4, Level, 1.1f);
			World.WalkTo(x, 0, 0);
			Assert.Equal(1, PlayerPrefs.GetInt("continuePlayData"));
			Assert.Equal(x == 10 ? 1 : 0, PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer"));
			Assert.Equal(x == 10 ? 4 : 5, PlayerPrefs.GetInt("DataActualSceneIndex"));
		}
	}

	[Fact]
	public void PlayerPrefsXGivesTheDefaultForAMissingKey()
	{
		World.Reset();
		Vector3 v = new Vector3(1, 2, 3);
		Quaternion q = new Quaternion(0, 0.6f, 0, 0.8f);
		Assert.Equal(v, PlayerPrefsX.GetVector3("none", v));
		Assert.Equal(q, PlayerPrefsX.GetQuaternion("none", q));
		Assert.Equal(new int[7], PlayerPrefsX.GetIntArray("none", 0, 7));
		Assert.Equal(Enumerable.Repeat(v, 100), PlayerPrefsX.GetVector3Array("none", v, 100));
		Assert.Equal(Enumerable.Repeat(q, 100), PlayerPrefsX.GetQuaternionArray("none", q, 100));
		Assert.Equal(Enumerable.Repeat("", 100), PlayerPrefsX.GetStringArray("none", "", 100));
	}
}
