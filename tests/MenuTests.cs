/*
 * Tests the main menu and the level selection screen: their music, ad requests, lock states and
 * the scenes they ask for. LevelSelection sets the unlocked count and builds a screen with three
 * levels. It then plays the first frame, so each selection test starts from an open screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MenuTests
{
	public MenuTests()
	{
		New();
	}

	[Fact]
	public void MainMenuPlaysMusicShowsAdsAndLeadsOn()
	{
		CrocodileHunt_MainMenu menu = Make("MainMenu").AddComponent<CrocodileHunt_MainMenu>();
		menu.Loading = Make("Loading");
		// Printed captures the console during the first frame, where the banner ad is requested.
		string printed = Printed(Play);
		Assert.False(menu.Loading.activeSelf);
		Assert.Equal("MainMenu", Music);
		Assert.Contains("banner", printed);
		// The full-screen ad is requested between 4.9 s and 5.1 s after the start.
		Assert.DoesNotContain("full-screen", Printed(() => EngineLoop.Run(4.9f)));
		Assert.Contains("full-screen", Printed(() => EngineLoop.Run(0.2f)));

		Assert.Contains("Open URL: https://play.google.com/store/apps/", Printed(menu.moreApps));
		menu.play();
		Assert.Equal("button", Effect);
		Assert.True(menu.Loading.activeSelf);
		Assert.Equal("CrocodileHunt_CrocodileSelection", SceneManager.requestedScene);
	}

	static CrocodileHunt_LevelSelection LevelSelection(int unlocked)
	{
		// The unlocked count is stored before Play because the screen reads it on its first frame.
		PlayerPrefs.SetInt("CrocodileHunt_LevelUnlocked", unlocked);
		CrocodileHunt_LevelSelection selection = Make("LevelSelection").AddComponent<CrocodileHunt_LevelSelection>();
		selection.locks = new[] { Make("Lock1"), Make("Lock2"), Make("Lock3") };
		selection.slidesButtons = new[] { Make("Level1").AddComponent<Button>(), Make("Level2").AddComponent<Button>(), Make("Level3").AddComponent<Button>() };
		selection.loading = Make("Loading");
		selection.percentage = Make("Percentage").AddComponent<Text>();
		Play();
		return selection;
	}

	[Fact]
	public void PickingAnUnlockedLevelStoresItAndLoadsGamePlayAfterTwoSeconds()
	{
		CrocodileHunt_LevelSelection selection = LevelSelection(2);
		// With 2 levels unlocked, the first two locks are hidden and their buttons work, while
		// level 3 stays locked.
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(selection.locks, l => l.activeSelf));
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(selection.slidesButtons, b => b.interactable));
		Assert.False(selection.loading.activeSelf);
		Assert.Equal("MainMenu", Music);

		// The chosen level is stored at once and loading shows; the percentage rises, and the
		// gameplay scene is requested only between 1.9 s and 2.1 s.
		selection.forestLevelClicked(2);
		Assert.Equal(2, PlayerPrefs.GetInt("CrocodileHunt_SelectedLevel"));
		Assert.True(selection.loading.activeSelf);
		EngineLoop.Run(1f);
		int shown = int.Parse(selection.percentage.text.TrimEnd('%'));
		EngineLoop.Run(0.9f);
		Assert.True(int.Parse(selection.percentage.text.TrimEnd('%')) > shown);
		Assert.Null(SceneManager.requestedScene);
		EngineLoop.Run(0.2f);
		Assert.Equal("CrocodileHunt_GamePlay", SceneManager.requestedScene);
	}

	[Fact]
	public void LevelSelectionButtonsPlayTheStoredLevelGoHomeAndUnlockNothing()
	{
		CrocodileHunt_LevelSelection selection = LevelSelection(1);
		PlayerPrefs.SetInt("CrocodileHunt_SelectedLevel", 3);
		// UnlockAll plays the button sound but leaves the unlocked count at 1.
		selection.UnlockAll();
		Assert.Equal("button", Effect);
		Assert.Equal(1, PlayerPrefs.GetInt("CrocodileHunt_LevelUnlocked"));
		// The stored level 3 is kept, and within 5 s a full-screen ad and the gameplay scene are
		// both requested.
		selection.playuttonlicked();
		Assert.Contains("full-screen", Printed(() => EngineLoop.Run(5f)));
		Assert.Equal("CrocodileHunt_GamePlay", SceneManager.requestedScene);
		Assert.Equal(3, PlayerPrefs.GetInt("CrocodileHunt_SelectedLevel"));
		selection.Home();
		Assert.Equal("CrocodileHunt_MainMenu", SceneManager.requestedScene);
	}
}
