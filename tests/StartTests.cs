using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// J1: the first start, through the language screen and the loading screen to the main menu.
public class StartTests
{
	static void Start()
	{
		World.Reset();
		Scenes.Register();
		Host.StartLevel(0);
		Host.Step(2);
	}

	[Fact]
	public void ChoosingCzechLeadsToTheMenuInCzechAndLaterStartsSkipTheChoice()
	{
		Start();
		Assert.Equal("languageScreen", Application.loadedLevelName);
		World.ClickOn("languageSelectCzech");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("languageIndexData"));
		Assert.Equal("play_cz", World.Texture("play"));

		Host.StartLevel(0);
		Host.Step(3);
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AClickOutsideTheFlagsChangesNothing()
	{
		Start();
		Host.Click(2, 2);
		Host.Step(3);
		Assert.Equal("languageScreen", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("wasLanguageSelected"));
	}
}
