/*
 * Checks the menu, level-select, loading, store, trophy and in-level screens, and the pause,
 * restart and audio scripts. Tests set PlayerPrefs or level completion first, then build a screen
 * script through Host, run a frame so it can start, and press its buttons by calling their public
 * handlers. Assertions read back the prefs it wrote, the panels it turned on or off,
 * Time.timeScale, the level name Application reports as loaded, and whether the interface audio's
 * click source is playing.
 */
using System;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class ScreenTests : Host
{
	[Fact]
	public void MainMenuSeedsThePrefsLoadsTheSlidersMutesAndPlays()
	{
		// The menu's first frame must write defaults of 0.5 for music volume and 0.7 for sound
		// volume, and create both mute keys. Options plays the click and loads the sliders from
		// prefs. MuteMusic(false) mutes music: volume 0, slider disabled and MutedMusic 1.
		// MuteMusic(true) undoes this, with volume back to 1.
		AudioInterfaceManager click = InterfaceAudio();
		GuiMaster_Menu menu = Script<GuiMaster_Menu>();
		Frames(1);
		Assert.Equal(new[] { 0.5f, 0.7f }, new[] { PlayerPrefs.GetFloat("VolumeM"), PlayerPrefs.GetFloat("VolumeS") });
		Assert.True(PlayerPrefs.HasKey("MutedMusic") && PlayerPrefs.HasKey("MutedSound"));
		menu.OptionsButton();
		Assert.True(click.EffectSource.isPlaying);
		Assert.True(menu.Options.activeSelf);
		Assert.Equal(new[] { 0.5f, 0.7f }, new[] { menu.MusicSlider.value, menu.SoundSlider.value });
		menu.MuteMusic(false);
		Assert.Equal(0, PlayerPrefs.GetFloat("VolumeM"));
		Assert.False(menu.MusicSlider.interactable);
		Assert.Equal(1, PlayerPrefs.GetInt("MutedMusic"));
		menu.MuteMusic(true);
		Assert.Equal(1, PlayerPrefs.GetFloat("VolumeM"));
		Assert.True(menu.MusicSlider.interactable);
		Assert.Equal(0, PlayerPrefs.GetInt("MutedMusic"));
		// The click source is paused first, so isPlaying afterwards proves that the Play button
		// started it again.
		click.EffectSource.Pause();
		menu.PlayButton();
		Assert.True(click.EffectSource.isPlaying);
		Assert.Equal("Level Select Scene", Application.loadedLevelName);
	}

	[Fact]
	public void FirstRunDefaultsAreWrittenOnlyWhenMissing()
	{
		PlayerPrefs.SetFloat("VolumeS", 0.2f);
		PlayerPrefs.SetInt("MutedMusic", 1);
		Script<GuiMaster_Menu>();
		Frames(1);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("VolumeS"));
		Assert.Equal(1, PlayerPrefs.GetInt("MutedMusic"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("VolumeM"));
	}

	[Fact]
	public void ResetClearsProgressTotalsAndTrophies()
	{
		// Reset clears level completion, score totals and trophy keys, but leaves volume prefs
		// alone.
		InterfaceAudio();
		GuiMaster_Menu menu = Script<GuiMaster_Menu>();
		Frames(1);
		MadLevelProfile.SetCompleted("Nivel3", true);
		PlayerPrefs.SetInt("TotalScore", 50);
		PlayerPrefs.SetInt("Trophie06", 1);
		PlayerPrefs.SetFloat("VolumeM", 0.3f);
		menu.ResetYES();
		Assert.False(MadLevelProfile.IsCompleted("Nivel3"));
		Assert.Equal(0, PlayerPrefs.GetInt("TotalScore") + PlayerPrefs.GetInt("Trophie06"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("VolumeM"));
	}

	[Fact]
	public void LevelSelectButtonsClickAndLoadTheirScene()
	{
		AudioInterfaceManager click = InterfaceAudio();
		GuiMaster_LevelSelect select = Script<GuiMaster_LevelSelect>();
		Frames(1);
		// Each button must play the click and load its own scene; the source is paused before each
		// press so that every click is checked on its own.
		foreach (var (press, scene) in new (Action, string)[] { (select.BackButton, "Menu"), (select.StoreButton, "Store"), (select.TrophiesButton, "Trophies") })
		{
			click.EffectSource.Pause();
			press();
			Assert.True(click.EffectSource.isPlaying);
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void LoadingScreenHoldsAFreeLevelForTimerSeconds()
	{
		// After 201 frames, a free level still shows the free panel, one of Strings and one of
		// Images, with the bar at 0.8, and it has not loaded yet. By 60 frames later it has
		// loaded.
		GuiMaster_LoadLevel screen = Script<GuiMaster_LoadLevel>();
		screen.LevelName = "Nivel2";
		Frames(201);
		Assert.True(screen.FreemiumPanel.activeSelf);
		Assert.False(screen.PremiumPanel.activeSelf);
		Assert.Contains(screen.QuickText.text, screen.Strings);
		Assert.Contains(screen.QuickImage.sprite, screen.Images);
		Assert.Equal(0.8f, screen.LoadingBar.value, 0.01f);
		Assert.Equal("Test", Application.loadedLevelName);
		Frames(60);
		Assert.Equal("Nivel2", Application.loadedLevelName);
	}

	[Fact]
	public void PremiumLevelStaysLockedWithoutThePurchase()
	{
		// A premium level that has not been bought shows the locked panel and a full bar, and it
		// never loads.
		GuiMaster_LoadLevel screen = Script<GuiMaster_LoadLevel>();
		screen.LevelName = "Nivel20";
		screen.Premium = true;
		Frames(300);
		Assert.True(screen.PremiumPanel.activeSelf);
		Assert.False(screen.FreemiumPanel.activeSelf);
		Assert.Equal("Locked", screen.LoadingText.text);
		Assert.Equal(1, screen.LoadingBar.value);
		Assert.Equal("Test", Application.loadedLevelName);
	}

	[Fact]
	public void StoreScreenLocksEachBoughtButtonAndDialogsUnfreeze()
	{
		InterfaceAudio();
		GuiMaster_Store store = Script<GuiMaster_Store>();
		Frames(1);
		PlayerPrefs.SetInt("BuyedAds", 1);
		Frames(1);
		Assert.True(store.BuyLevelsButton.interactable);
		Assert.False(store.BuyAddsButton.interactable);
		PlayerPrefs.SetInt("Buyed", 1);
		Frames(1);
		Assert.False(store.BuyLevelsButton.interactable);
		foreach (var (panel, done) in new (GameObject, Action)[] { (store.MarketCompleted, store.MarketCompletedContinue), (store.MarketWaiting, store.MarketWaitingContinue), (store.MarketError, store.MarketErrorContinue), (store.MarketRestoring, store.MarketRestoringContinue), (store.MarketRestoredSucceed, store.MarketRestoredSucceedContinue), (store.MarketRestoredFailed, store.MarketRestoreFailedContinue) })
		{
			panel.SetActive(true);
			Time.timeScale = 0;
			done();
			Assert.False(panel.activeSelf);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void TrophiesShowTheTotalsAndTheEarnedOnesInGold()
	{
		PlayerPrefs.SetInt("TotalScore", 10000);
		PlayerPrefs.SetInt("TotalScoreRed", 6000);
		PlayerPrefs.SetInt("TotalScoreBlue", 4000);
		PlayerPrefs.SetInt("TotalDeaths", 100);
		MadLevelProfile.SetCompleted("Nivel1", true);
		GuiMaster_trophies trophies = Script<GuiMaster_trophies>();
		Frames(1);
		Assert.Equal(new[] { "10000", "6000", "4000", "100" }, new[] { trophies.ScoreText.text, trophies.ScoreRedText.text, trophies.ScoreBlueText.text, trophies.DeathsText.text });
		Assert.Equal(new[] { true, true, true, false, false, false }, Gold(trophies));
	}

	[Fact]
	public void TrophyThresholdsEachReadTheirOwnPrefs()
	{
		PlayerPrefs.SetInt("TotalScore", 20000);
		PlayerPrefs.SetInt("TotalDeaths", 99);
		PlayerPrefs.SetInt("Trophie04", 1);
		MadLevelProfile.SetCompleted("Nivel25", true);
		GuiMaster_trophies trophies = Script<GuiMaster_trophies>();
		Frames(1);
		Assert.Equal(new[] { false, true, false, true, true, true }, Gold(trophies));
		Assert.Equal(new[] { 1, 0, 1 }, new[] { PlayerPrefs.GetInt("Trophie02"), PlayerPrefs.GetInt("Trophie03"), PlayerPrefs.GetInt("Trophie06") });
	}

	/// <summary>
	/// A trophy counts as earned when its image holds the same Sprite instance as TrophyGold.
	/// </summary>
	static bool[] Gold(GuiMaster_trophies t)
	{
		return Array.ConvertAll(new[] { t.Trophie1, t.Trophie2, t.Trophie3, t.Trophie4, t.Trophie5, t.Trophie6 }, image => image.sprite == t.TrophyGold);
	}

	[Fact]
	public void LevelGuiFollowsTheCountersPausesAndOpensTheTutorial()
	{
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		Frames(1);
		ScriptLabel.currentScore = 30;
		ScriptLabel.currentDeaths = 2;
		Frames(1);
		Assert.Equal(new[] { "30", "2" }, new[] { gui.ScoreText.text, gui.DeathsText.text });
		gui.PauseButton();
		Assert.True(gui.PauseMenu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		gui.PauseButton();
		Assert.False(gui.PauseMenu.activeSelf);
		Assert.Equal(1, Time.timeScale);
		gui.PauseButton();
		gui.ResumeButton();
		Assert.False(gui.PauseMenu.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Frames(97);
		Assert.False(gui.TutorialPanel.activeSelf);
		Frames(5);
		Assert.True(gui.TutorialPanel.activeSelf);
		gui.TutorialDone();
		Assert.False(gui.TutorialPanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ActiveTutorial"));
	}

	[Fact]
	public void TutorialStaysClosedOnceDone()
	{
		// With ActiveTutorial already at 1, the tutorial must stay closed past the frame where it
		// would otherwise open.
		PlayerPrefs.SetInt("ActiveTutorial", 1);
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		Frames(150);
		Assert.False(gui.TutorialPanel.activeSelf);
	}

	[Fact]
	public void LevelButtonsResetTheCountersAndLoadTheirScene()
	{
		// The scene loaded before each press decides the result, so the last case leads from
		// Nivel25 to Menu even though CurrentLevel stays Nivel7. Every button must zero the score
		// and death counters.
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		gui.CurrentLevel = "Nivel7";
		Frames(1);
		foreach (var (current, press, scene) in new (string, Action, string)[] { ("Nivel7", gui.RestartButton, "Nivel7"), ("Nivel7", gui.MenuButton, "Menu"), ("Nivel7", gui.SelectMenuButton, "Level Select Scene"), ("Nivel7", gui.NextButton, "Nivel8"), ("Nivel25", gui.NextButton, "Menu") })
		{
			Application.LoadLevel(current);
			ScriptLabel.currentScore = ScriptLabel.currentDeaths = 5;
			press();
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(0, ScriptLabel.currentScore + ScriptLabel.currentDeaths);
		}
	}

	/// <summary>
	/// Star thresholds: 500 or more shows the second star, and 1000 or more shows the third. The
	/// 499 case checks the edge just below.
	/// </summary>
	[Theory]
	[InlineData(1000, 3)]
	[InlineData(500, 2)]
	[InlineData(499, 1)]
	public void EndPanelShowsTheStarsByScore(int score, int stars)
	{
		LevelAudio();
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		EndLevelScript end = Script<EndLevelScript>("_FinalBall");
		Frames(1);
		ScriptLabel.currentScore = score;
		end.endthelevelrightnow();
		Frames(1);
		Assert.True(gui.EndLevelPanel.activeSelf);
		Assert.Equal(new[] { stars >= 2, stars == 3 }, new[] { gui.SecondStar.activeSelf, gui.ThirdStar.activeSelf });
		Assert.Equal(score.ToString(), gui.ScoreEnd.text);
		Assert.True(MadLevelProfile.IsCompleted("Nivel1"));
	}

	[Fact]
	public void EscapePausesAndUnpauses()
	{
		GameMaster master = Script<GameMaster>();
		master.audio.Play();
		Frames(1);
		Input.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.False(master.audio.isPlaying);
		Assert.True(master.menu.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.Equal(1, Time.timeScale);
		Assert.True(master.audio.isPlaying);
		Assert.False(master.menu.activeSelf);
	}

	[Fact]
	public void RestartFromThePauseMenuUnpausesAndLoads()
	{
		// Restart from a paused state must undo the time scale and the audio pause, close the menu
		// and load the named level.
		ResetLevelScriptMenu restart = Script<ResetLevelScriptMenu>();
		restart.leveltorestart = "Nivel4";
		restart.menu.SetActive(true);
		Time.timeScale = 0;
		AudioListener.pause = true;
		restart.OnClick();
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause || restart.menu.activeSelf);
		Assert.Equal("Nivel4", Application.loadedLevelName);
	}

	[Fact]
	public void LevelAudioTakesThePrefsAndPlaysIndexedClips()
	{
		PlayerPrefs.SetFloat("VolumeM", 0.3f);
		PlayerPrefs.SetFloat("VolumeS", 0.6f);
		AudioManager_Script level = LevelAudio();
		AudioEffectManager_Script effects = Script<AudioEffectManager_Script>();
		Frames(1);
		Assert.Equal(new[] { 0.3f, 0.6f, 0.6f, 0.6f, 0.6f }, new[] { level.MusicSource.volume, level.SoundSource.volume, level.EffectSource.volume, level.BallSource.volume, effects.audio.volume });
		Assert.Contains(level.MusicSource.clip, level.MusicClips);
		Assert.True(level.MusicSource.isPlaying);
		level.gameObject.SendMessage("PlaySound", 1);
		level.gameObject.SendMessage("PlayEffect", 2);
		level.gameObject.SendMessage("PlayBall", 0);
		Assert.Equal(new[] { level.SoundClips[1], level.EffectClips[2], level.BallClips[0] }, new[] { level.SoundSource.clip, level.EffectSource.clip, level.BallSource.clip });
		Assert.True(level.SoundSource.isPlaying && level.EffectSource.isPlaying && level.BallSource.isPlaying);
	}

	[Fact]
	public void OneInterfaceAudioSurvivesLevelLoadsUntilItLetsGo()
	{
		PlayerPrefs.SetFloat("VolumeM", 0.2f);
		PlayerPrefs.SetFloat("VolumeS", 0.4f);
		AudioInterfaceManager first = InterfaceAudio();
		Frames(1);
		Application.LoadLevel("Menu");
		InterfaceAudio();
		Frames(2);
		Assert.Equal(1, Count("_InterfaceAudio"));
		Assert.Same(first.gameObject, GameObject.FindGameObjectWithTag("AudioInterfaceManager"));
		Assert.Equal(new[] { 0.2f, 0.4f }, new[] { first.MusicSource.volume, first.EffectSource.volume });
		first.gameObject.SendMessage("PlayClickSound");
		Assert.True(first.EffectSource.isPlaying);
		first.gameObject.SendMessage("DestroyAudioInterfaceManager");
		Frames(1);
		AudioInterfaceManager later = InterfaceAudio();
		Frames(2);
		Assert.Same(later.gameObject, GameObject.FindGameObjectWithTag("AudioInterfaceManager"));
	}
}
