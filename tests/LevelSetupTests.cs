/*
 * Two classes in this file test level start-up and the in-game menu. LevelQualityTests writes
 * quality prefs, sets a Unity quality level for a chosen platform, and then builds the scene in
 * code. The scene holds a camera, a player, a shadowed sun with lightsSetupScene, a lamp with
 * lightsToDisable, a qualitySettings component holding the camera, sun, one material and a dark
 * colour, a crate with qualitySettingsObjects, and sceneControll. After two frames, it asserts
 * what the components applied. PauseMenuTests registers a level with player, weapons, ingameMenu,
 * pause button, health bar and blood, then drives pausing, resuming, quitting and post-death
 * reload through clicks and keys.
 */
using UnityEngine;
using Xunit;

// J5: a level sets itself up from the saved quality prefs, by platform (sceneControll,
// qualitySettings, qualitySettingsObjects, lightsSetupScene, lightsToDisable).
public class LevelQualityTests
{
	/// <summary>
	/// Assigned inside the Host.Build callback, so each test can assert on the built objects after
	/// Level returns.
	/// </summary>
	Camera camera;
	Transform player, spawn;
	qualitySettings quality;
	Material wall;
	Light sun;
	GameObject lamp;
	qualitySettingsObjects crate;
	/// <summary>
	/// Differs from white, so one test can see the wall recoloured and the other see it left white.
	/// </summary>
	static readonly Color Dark = new Color(0.2f, 0.2f, 0.2f, 1f);

	void Level(RuntimePlatform platform, int qualityLevel, params (string key, int value)[] prefs)
	{
		World.Reset(platform);
		// Prefs and the quality level are set before Build, so the components find them when the
		// level starts.
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		QualitySettings.SetQualityLevel(qualityLevel);
		Host.Build(() =>
		{
			GameObject root = new GameObject("level");
			camera = World.Add<Camera>("camera", root.transform);
			camera.tag = "MainCamera";
			player = World.Empty("player", root.transform);

			// The sun starts Soft with strength 0.5, softness 1 and fade 0.5, so each test can
			// tell which of these the quality code replaced.
			sun = World.Add<Light>("sun", root.transform, typeof(lightsSetupScene));
			sun.shadows = LightShadows.Soft;
			sun.shadowStrength = 0.5f; sun.shadowSoftness = 1f; sun.shadowSoftnessFade = 0.5f;
			lamp = World.Add<Light>("lamp", root.transform, typeof(lightsToDisable)).gameObject;

			wall = new Material(Shader.Find("Diffuse"));
			quality = World.Add<qualitySettings>("quality", root.transform);
			quality.mainCameraObject = camera;
			quality.sceneLight = sun;
			quality.sceneMaterials = new[] { wall };
			quality.colorDark = Dark;

			crate = World.Add<MeshRenderer>("crate", root.transform, typeof(qualitySettingsObjects)).GetComponent<qualitySettingsObjects>();
			crate.normalMaps = true;

			// The spawn point at (5, 0, 7) is where the PC test expects the player to be moved.
			spawn = World.Control(root.transform, camera, player, new Vector3(5, 0, 7)).pointToSpawPlayer[0];
		});
		Host.Step(2);
	}

	[Fact]
	public void OnPcTheQualityLevelDrivesHdrAndFogIsForcedOn()
	{
		Level(RuntimePlatform.WindowsPlayer, 4, ("cameraDrawDistanceData", 150), ("hdrData", 0), ("fogData", 0),
			("lightTypeShadowData", 1), ("pixelLightCountData", 4), ("PCshaderData", 1));

		Assert.Equal(150f, camera.farClipPlane);
		// hdrData is 0 here, yet HDR is on: on PC, quality level 4 decides it. Fog is on although
		// fogData is 0.
		Assert.True(camera.hdr);
		Assert.True(RenderSettings.fog);
		Assert.Equal(Dark, wall.color);
		Assert.Equal(LightShadows.Hard, sun.shadows);
		// Strength, softness and fade are replaced by 1, 4 and 1, together with Hard shadows.
		Assert.Equal(new[] { 1f, 4f, 1f }, new[] { sun.shadowStrength, sun.shadowSoftness, sun.shadowSoftnessFade });
		Assert.True(lamp.activeInHierarchy);
		Assert.Equal(0, crate.platformType);
		// platformType 0 and normalMaps with PCshaderData 1 give the desktop bumped specular
		// shader.
		Assert.Equal("Bumped Specular", crate.renderer.material.shader.name);
		Assert.True(crate.renderer.castShadows && crate.renderer.receiveShadows);
		Assert.True(player.position == spawn.position);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OnTouchThePrefsAloneSetHdrFogShadowsLightsAndMobileShaders()
	{
		Level(RuntimePlatform.Android, 2, ("cameraDrawDistanceData", 60), ("hdrData", 1), ("fogData", 1),
			("lightTypeShadowData", 0), ("pixelLightCountData", 0), ("PCshaderData", 0), ("disableCastShadowsData", 1), ("disableReceiveShadowsData", 1));

		Assert.Equal(60f, camera.farClipPlane);
		// On Android at quality 2, hdrData 1 turns HDR on and fogData 1 sets fogON.
		Assert.True(camera.hdr);
		Assert.Equal(1, quality.fogON);
		Assert.True(RenderSettings.fog);
		Assert.Equal(Color.white, wall.color);
		Assert.Equal(LightShadows.None, sun.shadows);
		// With shadows set to None, the strength keeps its starting 0.5.
		Assert.Equal(0.5f, sun.shadowStrength);
		// With these prefs, including pixelLightCountData 0, the lamp marked lightsToDisable ends
		// inactive.
		Assert.False(lamp.activeInHierarchy);
		Assert.Equal(1, crate.platformType);
		Assert.Equal("Mobile/Bumped Specular", crate.renderer.material.shader.name);
		// disableCastShadowsData and disableReceiveShadowsData both 1 clear both renderer flags.
		Assert.False(crate.renderer.castShadows || crate.renderer.receiveShadows);
		Assert.Empty(Host.errors);
	}
}

// J21: the in-game menu. A level fades in; Escape or the pause button pauses, Continue resumes,
// Main Menu asks and its Yes goes through the loading screen to the menu; after death the
// menu's button reloads the level.
public class PauseMenuTests
{
	static void Level()
	{
		Transform root = new GameObject("level").transform;
		Camera camera = World.Player(root, Vector3.zero, 0, typeof(playerDamageRecevier));
		// MouseLookTouch is added so AssertPaused can check that pausing locks the camera.
		camera.gameObject.AddComponent<MouseLookTouch>();
		World.FullHealth(camera.transform.parent.GetComponent<playerDamageRecevier>(), camera);
		World.Weapons(camera);
		ingameMenu menu = World.Menu(root, World.Add<GUITexture>("pauseButton", root, typeof(pauseButton)));
		World.HealthBar(root, menu.pauseButtonGUItextrure);
		World.Blood(root);
	}

	static ingameMenu Start(RuntimePlatform platform)
	{
		World.Reset(platform);
		// 0.7 differs from both the paused volume 0 and the default 1, so AssertPaused can tell
		// that the saved volume was restored on resume.
		PlayerPrefs.SetFloat("VolumeData", 0.7f);
		Scenes.Register(level => Level());
		// Level 3 is the level name the later tests expect to remain or be reloaded.
		Host.StartLevel(3);
		Host.Step(2);
		return ingameMenu.im;
	}

	static bool[] Shown(ingameMenu menu)
	{
		// The first two entries show with the pause menu, and the third with the Main Menu
		// confirmation.
		return new[] { menu.allGUI[0].enabled, menu.allGUI[1].enabled, menu.allGUI[2].enabled };
	}

	static void AssertPaused(ingameMenu menu, bool paused)
	{
		Assert.Equal(paused, menu.gamePause);
		// Paused means timeScale 0 and volume 0; running means timeScale 1 and the saved 0.7.
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		Assert.Equal(paused ? 0f : 0.7f, AudioListener.volume);
		Assert.Equal(paused, World.Find<MouseLookTouch>("camera").stopMovingCamera);
		Assert.Equal(paused, menu.menuFadeTexture.gameObject.activeInHierarchy);
		Assert.Equal(new[] { paused, paused, false }, Shown(menu));
	}

	[Fact]
	public void TheLevelFadesInPausesResumesAndQuitsThroughTheLoadingScreenToTheMenu()
	{
		ingameMenu menu = Start(RuntimePlatform.IPhonePlayer);
		// The fade starts fully opaque and is gone by 7 s, when the health bar shows again.
		Assert.Equal(1f, menu.fadeGUI.color.a);
		AssertPaused(menu, false);
		Host.StepSeconds(7);
		Assert.False(menu.fadeGUI.gameObject.activeInHierarchy);
		Assert.True(World.Find<healthBarIcon>("healthBar").guiTextureObjectBack.enabled);

		World.ClickOn("pauseButton");
		AssertPaused(menu, true);
		Assert.True(Screen.showCursor);
		World.ClickOn("continueIngame");
		AssertPaused(menu, false);

		World.Press("Escape");
		AssertPaused(menu, true);
		World.ClickOn("mainMenu");
		Assert.True(menu.modalWindow);
		Assert.Equal(new[] { false, false, true }, Shown(menu));
		// Escape while the confirmation is up neither resumes nor closes it.
		World.Press("Escape");
		Assert.True(menu.gamePause);
		Assert.Equal(new[] { false, false, true }, Shown(menu));
		// A click 10 px inside the YES rectangle's origin.
		Host.Click(menu.rectYES.x + 10, menu.rectYES.y + 10);
		// The loading screen comes first, and the main menu loads one step later.
		Assert.Equal("loadingScreen", Application.loadedLevelName);
		Host.Step();
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Empty(Host.errors);
		// Still at timeScale 0, the menu's click sound ends and is heard again.
		AudioSource click = World.Find<AudioSource>("mainMenu");
		Host.Step();
		World.ClickOn("play");
		Assert.True(click.isPlaying);
		Host.StepSeconds(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(click.isPlaying);
		World.ClickOn("back");
		Assert.True(click.isPlaying);
	}

	[Fact]
	public void AClickOutsideEveryButtonChangesNothing()
	{
		// On Windows the pause button is not used; Escape pauses.
		ingameMenu menu = Start(RuntimePlatform.WindowsPlayer);
		Host.StepSeconds(7);
		World.Press("Escape");
		// (1200, 100) lies outside every button, both on the pause page and on the confirmation.
		Host.Click(1200, 100);
		Host.Step(2);
		AssertPaused(menu, true);
		World.ClickOn("mainMenu");
		Host.Click(1200, 100);
		Host.Step(2);
		Assert.True(menu.modalWindow);
		Assert.Equal(new[] { false, false, true }, Shown(menu));
		Assert.Equal("level3", Application.loadedLevelName);
	}

	[Fact]
	public void AfterDeathTheMenuButtonReloadsTheLevel()
	{
		ingameMenu menu = Start(RuntimePlatform.WindowsPlayer);
		// On Windows the pause button object is inactive.
		Assert.False(menu.pauseButtonGUItextrure.gameObject.activeInHierarchy);
		Host.StepSeconds(7);
		// 150 damage against full health kills the player.
		World.Find<playerDamageRecevier>("player").SendMessage("ApplyDamage", 150f);
		Host.StepSeconds(1);
		Assert.True(menu.playerOut);
		Assert.False(menu.gamePause);
		// playerOut is set within 1 s, but the menu pauses only after a further 2.5 s, with its
		// first button's texture changed to loadGame_en.
		Host.StepSeconds(2.5f);
		AssertPaused(menu, true);
		Assert.Equal("loadGame_en", menu.allGUI[0].texture.name);
		// Escape does not resume after death.
		World.Press("Escape");
		Assert.True(menu.gamePause);

		World.ClickOn("continueIngame");
		Assert.Equal("level3", Application.loadedLevelName);
		ingameMenu fresh = ingameMenu.im;
		// Reloading builds a fresh ingameMenu with playerOut cleared and time running.
		Assert.NotSame(menu, fresh);
		Assert.False(fresh.playerOut);
		Assert.Equal(1f, Time.timeScale);
	}
}
