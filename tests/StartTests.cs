using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// J1: the first start, through the language screen and the loading screen to the main menu.
public class StartTests
{
	static void Start()
	{
		Host.Reset();
		Host.SetScreen(1280, 720, 160);
		Host.SetPlatform(RuntimePlatform.Android);
		Scenes.Register();
		Host.StartLevel(0);
		Host.Step(2);
	}

	static void ClickOn(string name)
	{
		Rect r = UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().First(g => g.name == name).pixelInset;
		Host.Click(r.x + r.width / 2, r.y + r.height / 2);
		Host.Step(3);
	}

	static string TextureOf(string name)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().First(g => g.name == name).texture.name;
	}

	[Fact]
	public void ChoosingCzechLeadsToTheMenuInCzechAndLaterStartsSkipTheChoice()
	{
		Start();
		Assert.Equal("languageScreen", Application.loadedLevelName);
		ClickOn("languageSelectCzech");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("languageIndexData"));
		Assert.Equal("play_cz", TextureOf("play"));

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
