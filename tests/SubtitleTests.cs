using System.Globalization;
using UnityEngine;
using Xunit;

// J20: tutorial hints and the save notice in the subtitle GUITexts, in English and in Czech.
public class SubtitleTests
{
	static void Level(int index)
	{
		SaveLevel.Base();
		foreach (float x in new[] { -10f, -20f })
			SaveLevel.Trigger<crouchTutorialIno>("crouchHint" + x, x, 0).guiTextTutorial = World.Find<GUIText>("subtitle");
	}

	/// A touch device (the hints for touch), the language chosen, the keys New Game leaves, level 3.
	static void Start(int language)
	{
		World.Reset();
		PlayerPrefs.SetInt("languageIndexData", language);
		PlayerPrefs.SetInt("continuePlayData", 1);
		PlayerPrefs.SetInt("showContinueData", 1);
		Scenes.Register(Level);
		Host.StartLevel(3);
		Host.StepSeconds(1.1f);
	}

	static string Subtitle { get { return World.Find<GUIText>("subtitle").text; } }

	[Fact]
	public void ATutorialTriggerShowsItsHintAndClearsItWhenThePlayerLeaves()
	{
		Start(0);
		SaveLevel.WalkTo(-10, 0);
		Assert.Equal("Tap the crouch button to get through here.", Subtitle);
		SaveLevel.WalkTo(0, 0);
		Assert.Equal(" ", Subtitle);
	}

	[Fact]
	public void ACheckpointShowsTheSaveNoticeInCzechForThreeSeconds()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("cs-CZ");
		try
		{
			Start(1);
			SaveLevel.WalkTo(10, 0);
			GUIText notice = World.Find<GUIText>("gameSaveInfo");
			Assert.Equal("Hra uložena", notice.text);
			Host.StepSeconds(2.8f);
			Assert.Equal("Hra uložena", notice.text);
			Host.StepSeconds(0.2f);
			Assert.Equal(" ", notice.text);
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void AHintSeenBeforeACheckpointIsGoneAfterLoadingItAndAnUnseenOneStillShows()
	{
		Start(0);
		SaveLevel.WalkTo(-10, 0);
		SaveLevel.WalkTo(10, 0);

		Host.StartLevel(1);
		Host.Step(2);
		World.ClickOn("play");
		World.ClickOn("continue");
		Host.StepSeconds(1.1f);
		Assert.Equal("level3", Application.loadedLevelName);
		Assert.Single(Object.FindObjectsOfType(typeof(crouchTutorialIno)));
		SaveLevel.WalkTo(-10, 0);
		Assert.Equal("", Subtitle);
		SaveLevel.WalkTo(-20, 0);
		Assert.Equal("Tap the crouch button to get through here.", Subtitle);
	}
}
