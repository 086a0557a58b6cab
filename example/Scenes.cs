// The scenes of the first screens, built in code as the editor's inspector would have set them,
// and the levels in build order. The example and the tests build their worlds through these.
using System;
using UnityEngine;

public static class Scenes
{
	/// mainMenuGUI.allGUI by index; buttonProperties lays each out by its name.
	public static readonly string[] MainMenuNames = {
		"play", "continue", "newGame", "loadGame", "options", "credits", "quitGame", "back",
		"modalNewGame", "modalQuitGame", "loadGame1", "loadGame2", "loadGame3", "loadGame4",
		"emptyLoad1", "emptyLoad2", "emptyLoad3", "emptyLoad4", "creditsPage", "language", "audio", "video",
		"controls", "languageSelectEnglish", "languageSelectCzech", "mute", "volume", "muteOnOff", "volumeBar",
		"volumeDecrese", "volumeIncrease", "difficulty", "difficultyInPage", "difficultyLeft", "difficultyRight",
		"difficultyLevel", "sensitivity", "sensitivityBar", "sensitivityDecrese", "sensitivityIncrease" };

	/// 0 the language screen, 1 the main menu, 2-9 the game levels (built by `level`, if given),
	/// then "loadingScreen" and the intro as the last level.
	public static void Register(Action<int> level = null)
	{
		Host.RegisterLevel("languageScreen", LanguageScreen);
		Host.RegisterLevel("mainMenu", MainMenu);
		for (int i = 2; i <= 9; i++)
		{
			int index = i;
			Host.RegisterLevel("level" + i, () => { if (level != null) level(index); });
		}
		Host.RegisterLevel("loadingScreen", LoadingScreen);
		Host.RegisterLevel("intro", Intro);
	}

	public static T Gui<T>(string name, Transform parent = null) where T : Component
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		return (T)g.AddComponent(typeof(T));
	}

	static AudioSource ClickSound(GameObject g)
	{
		AudioSource a = g.AddComponent<AudioSource>();
		a.clip = AudioClip.Create("click", 0.2f);
		a.playOnAwake = false;
		return a;
	}

	public static void LanguageScreen()
	{
		GameObject root = new GameObject("languageScreen");
		ClickSound(root);
		root.AddComponent<platformQualitySettings>();
		languageSelect select = root.AddComponent<languageSelect>();
		select.allGUI = new GUITexture[2];
		string[] names = { "languageSelectEnglish", "languageSelectCzech" };
		for (int i = 0; i < 2; i++)
		{
			select.allGUI[i] = Gui<GUITexture>(names[i], root.transform);
			select.allGUI[i].gameObject.AddComponent<buttonPropertiesLanguages>();
		}
	}

	public static void LoadingScreen()
	{
		GameObject root = new GameObject("loadingScreen");
		root.AddComponent<loadingScreen>().GUILoading = Gui<GUIText>("loadingText", root.transform);
	}

	public static void MainMenu()
	{
		GameObject root = new GameObject("mainMenu");
		ClickSound(root);
		mainMenuGUI menu = root.AddComponent<mainMenuGUI>();
		menu.allGUI = new GUITexture[MainMenuNames.Length];
		for (int i = 0; i < MainMenuNames.Length; i++)
		{
			menu.allGUI[i] = Gui<GUITexture>(MainMenuNames[i], root.transform);
			menu.allGUI[i].gameObject.AddComponent<buttonProperties>();
		}
		GUIText credits = Gui<GUIText>("creditsText", root.transform);
		credits.gameObject.AddComponent<creditsText>().gText = credits;
		menu.allGUITexts = new[] { credits };
		menu.colliderWeb = Gui<BoxCollider>("colliderWeb", root.transform);
	}

	public static void Intro()
	{
		GameObject root = new GameObject("intro");
		ClickSound(root);
		intro slides = root.AddComponent<intro>();
		slides.continueBUtton = Gui<GUITexture>("continueButton", root.transform);
		slides.introGUI = Gui<GUITexture>("introImage", root.transform);
		slides.introPhotos = new Texture[7];
	}
}
