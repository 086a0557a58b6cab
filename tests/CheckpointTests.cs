using System.Linq;
using UnityEngine;
using Xunit;

/// The part of a level that checkpoints and subtitles share, as the inspector sets it: one root
/// with sceneControll (spawn points 0 and 1), the player (tagged Player, Rigidbody, CapsuleCollider,
/// the main camera looking along +z), the subtitle GUITexts and the text reader.
static class SaveLevel
{
	public static Transform root, player;
	public static Camera camera;
	public static sceneControll control;

	public static void Base()
	{
		root = new GameObject("level").transform;
		player = World.Add<Rigidbody>("player", root, typeof(CapsuleCollider)).transform;
		player.tag = "Player";
		player.rigidbody.useGravity = false;
		camera = World.Add<Camera>("camera", player);
		camera.tag = "MainCamera";
		sceneControll sc = control = World.Add<sceneControll>("sceneControll", root);
		sc.cameraMain = camera;
		sc.playerPrefab = player;
		sc.pointToSpawPlayer = new[] { new GameObject("spawn0").transform, new GameObject("spawn1").transform };
		sc.pointToSpawPlayer[1].position = new Vector3(20, 0, 0);
		subtitlesManager sm = World.Add<subtitlesManager>("subtitlesManager", root);
		sm.textGUI = World.Add<GUIText>("subtitle", root);
		sm.gameSaveInfo = World.Add<GUIText>("gameSaveInfo", root);
		World.Add<textReader>("textReader", root).dialogues = Enumerable.Range(0, 29).Select(i => new dialogueClass()).ToArray();
		Trigger<saveGame>("1saveGame", 10, 0);
	}

	/// A 2x2x2 trigger box at (x, 0, z) carrying the script T.
	public static T Trigger<T>(string name, float x, float z) where T : Component
	{
		BoxCollider box = World.Add<BoxCollider>(name, root, typeof(T));
		box.isTrigger = true;
		box.size = new Vector3(2, 2, 2);
		box.transform.position = new Vector3(x, 0, z);
		return box.GetComponent<T>();
	}

	public static void WalkTo(float x, float z)
	{
		World.Find<Rigidbody>("player").transform.position = new Vector3(x, 0, z);
		Host.Step(3);
	}
}

// J19: checkpoints (saveGame -> fcSaveGame, sceneControll -> fcLoadGame), the level exit, PlayerPrefsX.
public class CheckpointTests
{
	static readonly AudioClip clip = AudioClip.Create("sound", 0.5f);

	static void Level(int index)
	{
		SaveLevel.Base();
		Transform root = SaveLevel.root, player = SaveLevel.player;
		player.gameObject.AddComponent<playerDamageRecevier>().hitPoints = 100;
		weaponManager wm = World.Add<weaponManager>("weaponManager", player.Find("camera"));
		wm.cameraPlayer = SaveLevel.camera;
		wm.weaponsList = new int[7];
		string[] names = { "hands", "crowbar", "ak47", "grenade", "bomb", "cz75", "shotgun" };
		wm.weapons = names.Select(n => new GameObject(n)).ToArray();
		foreach (GameObject weapon in wm.weapons) weapon.transform.parent = wm.transform;
		weasponsHUD icon = World.Add<GUITexture>("weaponIcon", root, typeof(weasponsHUD)).GetComponent<weasponsHUD>();
		icon.weaponsIcons = names.Select(n => new Texture2D(1, 1) { name = n }).ToArray();
		hudWeaponsNumbers digits = World.Add<hudWeaponsNumbers>("ammoDigits", root);
		digits.numbers = Enumerable.Range(0, 12).Select(i => (Texture)new Texture2D(1, 1)).ToArray();
		digits.number1 = World.Add<GUITexture>("n1", root); digits.number2 = World.Add<GUITexture>("n2", root);
		digits.number3 = World.Add<GUITexture>("n3", root); digits.number4 = World.Add<GUITexture>("n4", root);
		digits.number5 = World.Add<GUITexture>("n5", root); digits.number6 = World.Add<GUITexture>("n6", root);

		// Pickups tagged Item, taken by standing in front of them (z 3.6) looking at them.
		cz75PickUp pistol = SaveLevel.Trigger<cz75PickUp>("cz75PickUp", 5, 5);
		pistol.tag = "Item";
		pistol.positionInInventory = 5;
		pistol.pickSound = clip;
		pistol.akObject = World.Add<MeshRenderer>("cz75Mesh", pistol.transform).gameObject;
		crowbarPickUp crowbar = SaveLevel.Trigger<crowbarPickUp>("crowbarPickUp", 15, 5);
		crowbar.tag = "Item";
		crowbar.pickSound = clip;
		crowbar.gameObject.AddComponent<MeshRenderer>();

		rigidBodyObject crate = World.Add<rigidBodyObject>("crate", root, typeof(Rigidbody), typeof(BoxCollider));
		crate.transform.position = new Vector3(30, 0, 10);
		crate.rigidbody.useGravity = false;
		crate.impactSounds = new AudioClip[0];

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
		World.Reset();
		// As New Game leaves them.
		PlayerPrefs.SetInt("continuePlayData", 1);
		PlayerPrefs.SetInt("showContinueData", 1);
		Scenes.Register(Level);
		Host.StartLevel(3);
		Host.StepSeconds(1.1f);
	}

	static void PushCrate()
	{
		Rigidbody crate = World.Find<Rigidbody>("crate");
		crate.velocity = new Vector3(0, 0, 5);
		Host.StepSeconds(0.2f);
		crate.velocity = Vector3.zero;
	}

	static int Count<T>() where T : Component { return Object.FindObjectsOfType(typeof(T)).Length; }

	[Fact]
	public void ACheckpointBringsBackWhatItSavedFromTheSavePointAndFromContinue()
	{
		Start();
		Assert.Equal(new Vector3(30, 0, 10), World.Find<Transform>("crate").position);
		Assert.Equal(1, Count<cz75PickUp>());
		Assert.Equal(1, Count<AIZombieSaveState>());
		Assert.Equal(new int[7], weaponManager.wm.weaponsList);

		// Before the checkpoint: the pistol taken, the crate pushed, the zombie killed.
		SaveLevel.WalkTo(5, 3.6f);
		Assert.Equal(1, weaponManager.wm.weaponsList[5]);
		PushCrate();
		Vector3 saved = World.Find<Transform>("crate").position;
		Assert.NotEqual(new Vector3(30, 0, 10), saved);
		World.Find<damegeRecevier>("zombieBody").SendMessage("ApplyDamage", 150f);
		Host.Step(2);
		Assert.Equal(1, World.Find<AIZombieSaveState>("zombie").killed);

		SaveLevel.WalkTo(10, 0);
		Host.StepSeconds(0.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("ActualDataSavePositionPointPlayer"));
		Assert.Equal(3, PlayerPrefs.GetInt("DataActualSceneIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("level31saveGame"));
		Assert.Equal(1, PlayerPrefs.GetInt("loadSavePoint1Data"));

		// After it: the crowbar taken, the crate pushed again.
		SaveLevel.WalkTo(15, 3.6f);
		Assert.Equal(1, weaponManager.wm.weaponsList[1]);
		PushCrate();

		foreach (string[] clicks in new[] { new[] { "play", "loadGame", "loadGame1" }, new[] { "play", "continue" } })
		{
			Host.StartLevel(1);
			Host.Step(2);
			foreach (string button in clicks) World.ClickOn(button);
			Host.StepSeconds(1.1f);
			Assert.Equal("level3", Application.loadedLevelName);
			Assert.Equal(clicks.Length == 2 ? 1 : 0, PlayerPrefs.GetInt("continuePlayData"));
			Assert.Equal(saved, World.Find<Transform>("crate").position);
			Assert.Equal(0, Count<cz75PickUp>());
			Assert.Equal(1, Count<crowbarPickUp>());
			Assert.Equal(0, Count<AIZombieSaveState>());
			Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 0 }, weaponManager.wm.weaponsList);
			Assert.Equal(15, weaponManager.wm.cz75Bulletsleft);
			Assert.Equal(5, weaponManager.wm.currentWeapon);
			Assert.True(World.Find<Transform>("cz75").gameObject.activeInHierarchy);
			Assert.Equal("cz75", World.Find<GUITexture>("weaponIcon").texture.name);
		}
	}

	[Fact]
	public void TheLevelExitSavesAndGoesThroughTheLoadingScreenToTheNextLevelWithTheWeapons()
	{
		Start();
		SaveLevel.WalkTo(5, 3.6f);
		SaveLevel.WalkTo(50, 0);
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
