/*
 * Tests the gameplay controller over whole levels. It covers starting the selected level, choosing
 * its map, the countdown timer, completing or failing with the saved cash and unlocks, pausing and
 * resuming, and the panel buttons that change scene. Selection and unlock values are written to
 * PlayerPrefs before GamePlay builds the scene, because the first frame reads them. The level-end
 * and pause tests also capture console output to see a full-screen ad request, and check that
 * Time.timeScale is 0 while a panel is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class GamePlayTests
{
	public GamePlayTests()
	{
		New();
	}

	[Fact]
	public void LevelStartOpensOnlyTheSelectedLevelWithItsTargetsObjectiveAndSkin()
	{
		// Level 2 of 2 is selected with crocodile 2, so the second level object, the second skin
		// and "Objective 2" are expected.
		PlayerPrefs.SetInt("CrocodileHunt_LevelUnlocked", 2);
		PlayerPrefs.SetInt("CrocodileHunt_SelectedCrocodile", 2);
		GamePlay(2, 2);
		CrocodileHunt_Alert man = Catchable<CrocodileHunt_PeoplesAnimation>(2, "People", "Man");
		CrocodileHunt_Alert goat = Catchable<CrocodileHunt_FarmAnimalsAnimation>(2, "Animals", "Goat");
		Play();
		Assert.False(game.levels[0].activeSelf);
		Assert.True(game.levels[1].activeSelf);
		// The kill count starts at the number of targets listed for the level, here the man and
		// the goat.
		Assert.Equal(2, game.killCount);
		Assert.Equal("2", game.killCountTextUI.text);
		Assert.True(game.objectiveDialog.activeSelf);
		Assert.Equal("Objective 2", game.objectiveTextUI.text);
		Assert.Same(game.crocodileSkins[1], game.crocodileMesh.GetComponent<SkinnedMeshRenderer>().material);
		foreach (CrocodileHunt_Alert target in new[] { man, goat })
		{
			Assert.True(target.GetComponent<MapMarker>().isActive);
			Assert.True(target.isEatable);
		}
	}

	[Theory]
	[InlineData(4, 2, "jungleGamePlay")]
	[InlineData(3, 1, "farmGameplay")]
	[InlineData(6, 0, "beachGamePlay")]
	public void TheLevelNumberPicksTheMap(int level, int map, string music)
	{
		// Level 6 maps to the beach (0), level 3 to the farm (1) and level 4 to the jungle (2);
		// GamePlay places the spawn points 100 units apart on x, so the position check shows which
		// one was used.
		GamePlay(6, level);
		Catchable<CrocodileHunt_PeoplesAnimation>(level, "People", "Man");
		Play();
		Assert.Equal(map, game.levelKey);
		Assert.Equal(new[] { map == 0, map == 1, map == 2 }, System.Array.ConvertAll(game.environments, e => e.activeSelf));
		Assert.Equal(game.spawnPoints[map].transform.position, crocodile.transform.position);
		Assert.Equal(music, Music);
	}

	[Fact]
	public void TheTimerCountsDownInRealSecondsAndFailsTheLevelWhenItRunsOut()
	{
		GamePlay(1, 1);
		// 65 seconds is shown as minutes and seconds, 01:05.
		game.levelTime[0] = 65;
		Catchable<CrocodileHunt_PeoplesAnimation>(1, "People", "Man");
		Play();
		// Time stays stopped while the objective dialog is open; OK closes the dialog and lets the
		// clock run.
		game.OkButtonClick();
		Assert.False(game.objectiveDialog.activeSelf);
		Assert.Equal("01:05", game.timeText.text);
		EngineLoop.Run(1f);
		Assert.Equal("01:04", game.timeText.text);
		// After 65 s the timer reaches zero, but the level fails only in the next second: a
		// full-screen ad is requested, time stops, LevelFail plays without looping, and cash and
		// unlocks are left as they were.
		EngineLoop.Run(64f);
		Assert.False(game.levelFailPanel.activeSelf);
		Assert.Contains("full-screen", Printed(() => EngineLoop.Run(1f)));
		Assert.True(game.levelFailPanel.activeSelf);
		Assert.Equal("LevelFail", Music);
		Assert.False(sound.musicSource.loop);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("CrocodileHunt_LevelUnlocked", 1));
	}

	[Fact]
	public void EatingTheLastTargetCompletesTheLevelPaysUnlocksAndStopsTheTimer()
	{
		GamePlay(1, 1);
		CrocodileHunt_Alert goat = Catchable<CrocodileHunt_FarmAnimalsAnimation>(1, "Animals", "Goat");
		Play();
		game.OkButtonClick();
		// Eating the only target finishes level 1; within 4 s the complete panel shows, 400 cash
		// is paid and level 2 is unlocked.
		Touch(crocodile, goat.gameObject);
		Assert.Contains("full-screen", Printed(() => EngineLoop.Run(4f)));
		Assert.True(game.levelCompletePanel.activeSelf);
		Assert.Equal("0", game.killCountTextUI.text);
		Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(2, PlayerPrefs.GetInt("CrocodileHunt_LevelUnlocked"));
		Assert.Equal("LevelComplete", Music);
		Assert.Equal(0, Time.timeScale);
		// Time is stopped at scale 0, so the timer text no longer changes.
		string time = game.timeText.text;
		EngineLoop.Run(2f);
		Assert.Equal(time, game.timeText.text);
	}

	[Fact]
	public void CompletingAReplayedLevelPaysOnceAndUnlocksNothing()
	{
		PlayerPrefs.SetInt("CrocodileHunt_LevelUnlocked", 2);
		PlayerPrefs.SetInt("Cash", 100);
		GamePlay(2, 1);
		Catchable<CrocodileHunt_PeoplesAnimation>(1, "People", "Man");
		Play();
		// Two calls with killCount at 0 finish the already unlocked level 1 twice; cash goes from
		// 100 to 500, so 400 is paid once and the unlock stays at 2.
		game.killCount = 0;
		game.UpdateKillCount();
		game.UpdateKillCount();
		Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(2, PlayerPrefs.GetInt("CrocodileHunt_LevelUnlocked"));
	}

	[Theory]
	[InlineData(1, false, "beachGamePlay")]
	[InlineData(1, true, "beachUnderWater")]
	[InlineData(3, false, "farmGameplay")]
	[InlineData(3, true, "farmUnderwater")]
	[InlineData(4, false, "jungleGamePlay")]
	[InlineData(4, true, "jungleUnderWater")]
	public void PauseHoldsTheLevelAndResumePlaysTheMapsMusic(int level, bool inWater, string music)
	{
		// Four levels reach the beach (1), farm (3) and jungle (4) maps, and each is tried both on
		// land and in water.
		GamePlay(4, level);
		Catchable<CrocodileHunt_PeoplesAnimation>(level, "People", "Man");
		Play();
		game.OkButtonClick();
		if (inWater)
		{
			crocodile.SendMessage("OnTriggerEnter", Tagged("Water").GetComponent<Collider>());
		}
		// Pausing plays silent at volume 0, stops time and freezes the timer at 01:00 for 3 s;
		// resuming restores scale and volume to 1, plays the map's land or water music, and the
		// timer runs again.
		Assert.Contains("full-screen", Printed(game.PauseButtonListener));
		Assert.True(game.pausePanel.activeSelf);
		Assert.Equal("silent", Music);
		Assert.Equal(0, sound.musicSource.volume);
		Assert.Equal(0, Time.timeScale);
		EngineLoop.Run(3f);
		Assert.Equal("01:00", game.timeText.text);

		game.ResumeButtonListener();
		Assert.False(game.pausePanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(music, Music);
		Assert.Equal(1, sound.musicSource.volume);
		EngineLoop.Run(1f);
		Assert.Equal("00:59", game.timeText.text);
	}

	[Fact]
	public void PanelButtonsRestoreTimeAndAskForTheirScene()
	{
		GamePlay(1, 1);
		Play();
		// The objective dialog leaves time stopped after the first frame, so each button is seen
		// setting timeScale back to 1 before asking for its scene.
		Assert.Equal(0, Time.timeScale);
		game.NextButtonClick();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("button", Effect);
		Assert.Equal("CrocodileHunt_LevelSelection", SceneManager.requestedScene);
		Time.timeScale = 0;
		game.RestartButtonClick();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("CrocodileHunt_GamePlay", SceneManager.requestedScene);
		Time.timeScale = 0;
		game.HomeButtonClick();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("CrocodileHunt_MainMenu", SceneManager.requestedScene);
	}
}
