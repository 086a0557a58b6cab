using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// J1: the first start, through the language screen and the loading screen to the main menu.
public class StartTests
{
	static void Start(RuntimePlatform platform = RuntimePlatform.Android)
	{
		World.Reset(platform);
		Scenes.Register();
		Host.StartLevel(0);
		Host.Step(2);
	}

	[Fact]
	public void ChoosingCzechLeadsToTheMenuInCzechAndLaterStartsSkipTheChoiceAndKeepThePresets()
	{
		Start(RuntimePlatform.WindowsPlayer);
		Assert.Equal("languageScreen", Application.loadedLevelName);
		// The first start on PC writes the standalone presets; the menu applies them.
		Assert.Equal(4, PlayerPrefs.GetInt("pixelLightCountData"));
		Assert.Equal(1, PlayerPrefs.GetInt("fogData"));
		World.ClickOn("languageSelectCzech");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("languageIndexData"));
		Assert.Equal("play_cz", World.Texture("play"));
		Assert.Equal(4, QualitySettings.pixelLightCount);

		PlayerPrefs.SetInt("pixelLightCountData", 2);
		Host.StartLevel(0);
		Host.Step(3);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("pixelLightCountData"));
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
