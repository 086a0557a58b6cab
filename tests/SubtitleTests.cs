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
		SaveLevel.NewGame();
		PlayerPrefs.SetInt("languageIndexData", language);
		World.Play(3, Level, 1.1f);
	}

	static string Subtitle { get { return World.Find<GUIText>("subtitle").text; } }

	[Fact]
	public void ATutorialTriggerShowsItsHintAndClearsItWhenThePlayerLeaves()
	{
		Start(0);
		World.WalkTo(-10, 0, 0);
		Assert.Equal("Tap the crouch button to get through here.", Subtitle);
		World.WalkTo(0, 0, 0);
		Assert.Equal(" ", Subtitle);

		// On a narrow screen with a larger font the hint is wider than 80% of it: it wraps at the
		// last space that fits.
		Host.SetScreen(480, 320, 250);
		Host.StartLevel(3);
		Host.StepSeconds(1.1f);
		World.WalkTo(-10, 0, 0);
		Host.Step(3);
		Assert.Equal("Tap the crouch button to get through\nhere.", Subtitle);
	}

	[Fact]
	public void ACheckpointShowsTheSaveNoticeInCzechForThreeSeconds()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("cs-CZ");
		try
		{
			Start(1);
			World.WalkTo(10, 0, 0);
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
	public void TheEditorFillFromTheEnglishFileGivesEachIdItsOwnTextAtItsOwnIndex()
	{
		World.Reset();
		textReader reader = null;
		Host.Build(() =>
		{
			reader = World.Add<textReader>("texts");
			reader.TextPath = System.IO.Path.Combine(Host.resourcesFolder, "Localizations/English/english.xml");
			reader.LoadText();
		});
		Host.Step();
		Assert.Equal(29, reader.dialogues.Length);
		for (int i = 0; i < reader.dialogues.Length; i++) Assert.Equal(i, reader.dialogues[i].id);
		Assert.Equal("Swipe across the weapon icon to change weapons.", reader.dialogues[15].text);
		Assert.Equal("Game saved", reader.dialogues[20].text);
		Assert.Equal("You made it out alive. The end.", reader.dialogues[28].text);
	}

	[Fact]
	public void AHintSeenBeforeACheckpointIsGoneAfterLoadingItAndAnUnseenOneStillShows()
	{
		Start(0);
		World.WalkTo(-10, 0, 0);
		World.WalkTo(10, 0, 0);

		World.MainMenu("play", "continue");
		Host.StepSeconds(1.1f);
		Assert.Equal("level3", Application.loadedLevelName);
		Assert.Single(World.All<crouchTutorialIno>());
		World.WalkTo(-10, 0, 0);
		Assert.Equal("", Subtitle);
		World.WalkTo(-20, 0, 0);
		Assert.Equal("Tap the crouch button to get through here.", Subtitle);
	}
}
