/*
 * Drives the main menu through its GUITexture buttons and the older OnGUI menu through synthetic
 * mouse input. It checks which buttons show, which scenes load and what reaches PlayerPrefs,
 * AudioListener and QualitySettings. Reset picks a platform (Android unless given) and registers
 * the scenes; World.MainMenu opens the menu and clicks through any button names passed. Shown
 * turns the visible page into one string, so a page can be compared whole. GuiClick and Drag
 * convert GUI coordinates, whose y runs down, into screen coordinates, whose y runs up, and step
 * frames so OnGUI sees each event.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J2-J4: the main menu (mainMenuGUI, buttonProperties, creditsText) of Scenes.MainMenu, its
// new game / continue / save-point loads through loadingScreen and the intro, its options; and
// the older OnGUI menu (mainMenu.cs).
public class MenuTests
{
	static void Reset(RuntimePlatform platform = RuntimePlatform.Android)
	{
		World.Reset(platform);
		Scenes.Register();
	}

	/// The active GUITextures, in scene order.
	static string Shown()
	{
		// Joined with spaces, e.g. "play options credits quitGame" for the main page.
		return string.Join(" ", Object.FindObjectsOfType(typeof(GUITexture)).Select(g => g.name));
	}

	/// A click inside the OnGUI button whose top left corner is (x, y) in GUI coordinates.
	static void GuiClick(float x, float y)
	{
		// The click lands 20 px inside the corner, with y flipped: on a 720-high screen,
		// GuiClick(180, 222) clicks at (200, 478).
		Host.Click(x + 20, Screen.height - (y + 20));
		Host.Step(3);
	}

	/// Fire1 pressed on the OnGUI slider whose top edge is at y (GUI coordinates), dragged to x, released.
	static void Drag(float y, float x, float left = 10)
	{
		// The slider is pressed 5 px right of its left end and 15 px below its top; Drag(115, 110)
		// presses at (15, H - 130) and moves to (110, H - 130), each phase in its own frame.
		Host.SetMouse(left + 5, Screen.height - (y + 15));
		Host.SetButton("Fire1", true);
		Host.Step();
		Host.SetMouse(x, Screen.height - (y + 15));
		Host.Step();
		Host.SetButton("Fire1", false);
		Host.Step();
	}

	[Fact]
	public void J2_PlayLoadGameCreditsAndTheExitDialog()
	{
		Reset(RuntimePlatform.WindowsPlayer);
		// Language index 1 gives the _cz textures, and the two saved points give loadGame1 and
		// loadGame3 beside emptyLoad2 and emptyLoad4.
		PlayerPrefs.SetInt("languageIndexData", 1);
		PlayerPrefs.SetInt("loadSavePoint1Data", 1);
		PlayerPrefs.SetInt("loadSavePoint3Data", 1);
		World.MainMenu();
		string main = "play options credits quitGame";
		Assert.Equal(main, Shown());

		World.ClickOn("play");
		Assert.Equal("continue newGame loadGame back", Shown());
		World.ClickOn("loadGame");
		Assert.Equal("back loadGame1 loadGame3 emptyLoad2 emptyLoad4", Shown());
		Assert.Equal("loadGame3_cz", World.Texture("loadGame3"));
		Assert.Equal("emptyLoad_cz", World.Texture("emptyLoad2"));
		World.ClickOn("back");
		Assert.Equal("continue newGame loadGame back", Shown());
		World.ClickOn("back");
		Assert.Equal(main, Shown());

		World.ClickOn("credits");
		Assert.Equal("back creditsPage", Shown());
		GUIText credits = World.Find<GUIText>("creditsText");
		Assert.StartsWith("Vyrobilo", credits.text);
		World.ClickOn("back");
		Assert.False(credits.gameObject.activeInHierarchy);
		Assert.Equal(main, Shown());

		World.ClickOn("quitGame");
		Assert.Equal(main + " modalQuitGame", Shown());
		buttonProperties dialog = World.Find<buttonProperties>("modalQuitGame");
		// A click at (2, 2), outside the dialog, leaves it open.
		Host.Click(2, 2);
		Host.Step(3);
		Assert.Equal(main + " modalQuitGame", Shown());
		World.ClickIn(dialog.rectNO);
		Assert.Equal(main, Shown());
		Assert.False(Host.quit);
		World.ClickOn("quitGame");
		World.ClickIn(dialog.rectYES);
		Assert.True(Host.quit);
	}

	[Fact]
	public void J3_NewGameRunsTheIntroToLevel2_ContinueAndASlotLoadTheirLevels()
	{
		Reset();
		PlayerPrefs.SetInt("difficultyIndexData", 2);
		PlayerPrefs.SetInt("loadSavePoint1Data", 1);
		PlayerPrefs.SetInt("DataActualSceneIndex", 6);
		World.MainMenu("play", "newGame");
		Assert.Equal("modalNewGame", Shown());
		World.ClickIn(World.Find<buttonProperties>("modalNewGame").rectYES);
		// The intro is the last scene in the build.
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Equal(Application.levelCount - 1, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("difficultyIndexData"));
		// A new game keeps the difficulty but clears save point 1, deletes the saved scene index
		// and sets both continue flags.
		Assert.Equal(0, PlayerPrefs.GetInt("loadSavePoint1Data"));
		Assert.False(PlayerPrefs.HasKey("DataActualSceneIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("continuePlayData"));
		Assert.Equal(1, PlayerPrefs.GetInt("showContinueData"));

		// Without a language pref, the English slides play, two tutorial pages before five intro
		// pages.
		string[] slides = { "tut1_en", "tut2_en", "intro1_en", "intro2_en", "intro3_en", "intro4_en", "intro5_en" };
		foreach (string slide in slides)
		{
			Assert.Equal(slide, World.Texture("introImage"));
			World.ClickOn("continueButton");
		}
		Assert.Equal("level2", Application.loadedLevelName);

		PlayerPrefs.SetInt("DataActualSceneIndex", 6);
		World.MainMenu("play", "continue");
		// Continue loads the scene index saved in DataActualSceneIndex.
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("continuePlayData"));

		PlayerPrefs.SetInt("loadSavePoint3Data", 1);
		World.MainMenu("play", "loadGame", "loadGame3");
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("continuePlayData"));
		Assert.Equal(1, PlayerPrefs.GetInt("DatafromMenuLoadFirst"));
		Assert.Equal(1, PlayerPrefs.GetInt("DataSavePositionPointPlayer"));
	}

	[Fact]
	public void J4_OptionsChangeLanguageAudioControlsDifficultyAndVideo()
	{
		Reset();
		World.MainMenu("options", "language");
		mainMenuGUI menu = mainMenuGUI.mmg;
		World.ClickOn("languageSelectCzech");
		Assert.Equal(1, PlayerPrefs.GetInt("languageIndexData"));
		World.ClickOn("back");
		Assert.Equal("language_cz", World.Texture("language"));

		World.ClickOn("audio");
		World.ClickOn("muteOnOff");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("markOn", World.Texture("muteOnOff"));
		World.ClickOn("muteOnOff");
		World.ClickOn("volumeDecrese");
		// One decrease from full volume takes it to 0.9, saved in prefs; the 128 px bar shrinks to
		// 115.2 px.
		Assert.Equal(0.9f, AudioListener.volume, 4);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("VolumeData"), 4);
		Assert.Equal(128 * 0.9f, World.Find<GUITexture>("volumeBar").pixelInset.width, 2);
		World.ClickOn("back");

		World.ClickOn("controls");
		World.ClickOn("sensitivityIncrease");
		World.ClickOn("sensitivityIncrease");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SensitivityData"), 4);
		World.ClickOn("back");

		World.ClickOn("difficulty");
		Assert.Equal("normal_cz", World.Texture("difficultyLevel"));
		World.ClickOn("difficultyLeft");
		// From normal, one step left gives easy, index 0.
		Assert.Equal("easy_cz", World.Texture("difficultyLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("difficultyIndexData"));
		World.ClickOn("back");

		// Video pages at 1280x720, 160 dpi: buttons 128x64 from x 180; arrows left at 308, right at 500.
		World.ClickOn("video");
		Assert.Equal(guiMenu.Video, menu.stateMenu);
		GuiClick(180, 222);   // shadows: resolution up
		GuiClick(500, 360);
		World.ClickOn("back");
		GuiClick(180, 429);   // lighting up
		GuiClick(500, 291);
		World.ClickOn("back");
		GuiClick(180, 291);   // textures: the left arrow lowers them
		GuiClick(308, 291);
		World.ClickOn("back");
		GuiClick(180, 360);   // effects: fog off
		GuiClick(308, 222);
		World.ClickOn("back");
		GuiClick(313, 222);   // anti-aliasing up
		GuiClick(500, 291);
		World.ClickOn("back");
		Assert.Equal(guiMenu.Video, menu.stateMenu);
		// Inside the video pages the quality level is still 1; it becomes 2 only after backing out
		// twice, along with the pixel light count, texture limit and anti-aliasing.
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		World.ClickOn("back");
		World.ClickOn("back");
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(1, QualitySettings.pixelLightCount);
		Assert.Equal(1, QualitySettings.masterTextureLimit);
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.Equal(2, PlayerPrefs.GetInt("shadowResolutionData"));
		Assert.Equal(1, PlayerPrefs.GetInt("pixelLightCountData"));
		Assert.Equal(1, PlayerPrefs.GetInt("textureQualityData"));
		Assert.Equal(0, PlayerPrefs.GetInt("fogData", 1));
		Assert.Equal(2, PlayerPrefs.GetInt("antiAliasingData"));
		Assert.Equal("play_cz", World.Texture("play"));
	}

	[Fact]
	public void ValuesAtTheirEndsStay()
	{
		Reset();
		PlayerPrefs.SetFloat("SensitivityData", 0.1f);
		PlayerPrefs.SetInt("difficultyIndexData", 2);
		World.MainMenu("options", "audio");
		mainMenuGUI menu = mainMenuGUI.mmg;
		World.ClickOn("volumeIncrease");
		// Already at full volume, increasing changes nothing and writes no pref.
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(PlayerPrefs.HasKey("VolumeData"));
		World.ClickOn("back");
		World.ClickOn("controls");
		World.ClickOn("sensitivityDecrese");
		// 0.1 is the lowest sensitivity; 2, hard, is the highest difficulty.
		Assert.Equal(0.1f, menu.sensitivity);
		World.ClickOn("back");
		World.ClickOn("difficulty");
		World.ClickOn("difficultyRight");
		Assert.Equal(2, menu.difficulty);
		Assert.Equal("hard_en", World.Texture("difficultyLevel"));
	}

	[Fact]
	public void OlderMenuAppliesItsSlidersLiveAndPlaySavesThemAndLoadsTheMenu()
	{
		Reset();
		mainMenu old = null;
		Host.Build(() =>
		{
			old = new GameObject("menu").AddComponent<mainMenu>();
			old.optionsON = true;
		});
		Host.Step();
		// Each slider pressed near its left end and dragged: to its middle, three quarters, past its right end.
		Drag(115, 110);
		Drag(25, 160);
		Drag(175, 300);
		// This slider is pressed from the screen's middle and dragged to x 1000, past its right
		// end.
		Drag(85, 1000, Screen.width / 2);
		Assert.Equal(4, QualitySettings.antiAliasing);
		// The older menu applies anti-aliasing and pixel lights while sliding, before Play.
		Assert.Equal(3, QualitySettings.pixelLightCount);
		// Play, at the top of the GUI, writes the chosen settings to prefs, sets quality level 2
		// and loads the main menu.
		GuiClick(250, 0);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(4, PlayerPrefs.GetInt("antiAliasingData"));
		Assert.Equal(2, PlayerPrefs.GetInt("shadowResolutionData"));
		Assert.Equal(1, PlayerPrefs.GetInt("fogData"));
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}
}
