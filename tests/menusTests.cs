/*
 * Drives the menus with EngineHost script lines (clicks, buttons, keys, grants and waits) and
 * checks the screen text, the menu state and the saved prefs. Each test starts on its own prefs
 * file with world 1 unlocked, optionally adding a saved progress string. play() enters level 4 and
 * steps until the robot runs. Tests that restart pass the same file back to game.start, so what
 * was saved is read again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using Xunit;

public class menusTests
{
	static T get<T>(string name) where T : Component { return game.get<T>(name); }

	static string screen() { return game.screen(); }

	static void run(params string[] lines) { game.run(lines); }

	// A start with the hangar unlocked and, if given, the saved progress string (rr_eco_mis_pg).
	static string start(string progress = null, string platform = "pc")
	{
		// The progress string is stored under rr_eco_mis_pg only when one is given. The new file's
		// path is returned so a test can restart on it.
		string prefs = game.start(game.prefs("int\trdr_world_locked_1\t1", progress == null ? "" : "string\trr_eco_mis_pg\t" + progress), platform);
		EngineHost.wait(1f);
		return prefs;
	}

	// Level 4 (the hangar's first) played from its card, until the robot runs.
	static charController play()
	{
		// game.play unlocks world 1 and level 4 and clicks through both cards without waiting. The
		// loop then steps at most 600 frames for gameActive, and the assertion fails the test if
		// the robot never starts.
		game.play(1, 4, 0f);
		charController c = get<charController>("char");
		for (int i = 0; i < 600 && !c.gameActive; i++) EngineHost.step(1);
		Assert.True(c.gameActive);
		return c;
	}

	[Fact]
	public void theWorldAndLevelMenusOpenUnlockedWorldsAndLevelsAndRefuseLockedOnes()
	{
		start();
		navManager nm = get<navManager>("ui");
		run("click ui showWorldMode", "wait 1");
		Assert.Contains("header_title: WORLD MODE", screen());
		// World 2 is not unlocked in this prefs file, so its card shows the stars still needed
		// instead of opening its levels.
		run("click \"world 2\" loadLevels", "wait 0.5");
		Assert.Contains("COLLECT <color=\"#FF9E24FF\">50</color> MORE STARS", screen());
		run("click ui goBack", "wait 0.5");
		Assert.Equal("world_select", nm.currentMenu);
		Assert.DoesNotContain("MORE STARS", screen());

		run("click \"world 1\" loadLevels", "wait 1");
		Assert.Equal("level_select", nm.currentMenu);
		Assert.Contains("HANGAR 2", screen());
		// Level 5 is not unlocked, so playLevel shows the locked popup, which hidePopup closes.
		run("click \"level 5\" playLevel", "wait 0.5");
		Assert.Contains("YOU HAVEN'T UNLOCKED THIS LEVEL YET.", screen());
		run("click ui hidePopup", "wait 0.5");
		Assert.DoesNotContain("UNLOCKED THIS LEVEL", screen());

		scrollMover list = get<scrollMover>("levels of world 1");
		run("click \"levels of world 1\" moveNext", "click \"levels of world 1\" moveNext");
		Assert.Equal("level 6", EventSystem.current.currentSelectedGameObject.name);
		Assert.Equal(2, list.scroll_index);
		// movePrevious takes the index from 2 to 1, and moveDown then moveUp must cancel out,
		// leaving it at 1.
		run("click \"levels of world 1\" movePrevious", "click \"levels of world 1\" moveDown", "click \"levels of world 1\" moveUp");
		Assert.Equal(1, list.scroll_index);

		run("click ui goBack", "wait 1");
		Assert.Equal("world_select", nm.currentMenu);
		// Pressing and releasing Cancel steps back from world_select to home, as goBack does.
		run("button Cancel down", "button Cancel up", "wait 1");
		Assert.Equal("home", nm.currentMenu);
		Assert.DoesNotContain("WORLD MODE", screen());
		Assert.Contains("HIGHSCORE: 0", screen());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void optionsChangedInOneStartAreStillChangedInTheNext()
	{
		string prefs = start();
		run("click ui showOptions", "wait 1");
		Assert.Contains("header_title: SETTINGS", screen());
		optionsManager om = get<optionsManager>("ui");
		om.slider.value = 1.5f;
		run("click ui toggleMusic", "click ui toggleAudio", "click ui togglePerformance", "click ui setControlScheme drag", "click ui saveDragSensitivity", "wait 1");

		// game.start is used instead of start(), which would write a new prefs file, so this start
		// reads what the first one saved.
		game.start(prefs);
		EngineHost.wait(1f);
		om = get<optionsManager>("ui");
		Assert.False(om.music_enabled);
		Assert.False(om.sfx_enabled);
		Assert.False(om.performance_mode);
		Assert.Equal("drag", om.controls);
		// The control widgets and the robot's sensitivity are checked as well, so the reloaded
		// drag choice and the 1.5 must reach the options screen and charController.
		Assert.False(om.checkbox_sprites[1].activeSelf);
		Assert.True(om.control_obj[1].activeSelf);
		Assert.Equal(1.5f, get<charController>("char").moveSensitivity);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void recordingTurnsOnOnlyWithTheThreePermissionsGranted()
	{
		string prefs = start(null, "mobile");
		run("grant WRITE_EXTERNAL_STORAGE", "grant CAMERA", "grant RECORD_AUDIO", "click ui showOptions", "wait 1", "click ui toggleRecording", "wait 1");
		// Restarting on the same file shows that allow_recording was saved, not only set.
		game.start(prefs, "mobile");
		Assert.True(get<optionsManager>("ui").allow_recording);

		// start() writes a fresh prefs file for each of the next two cases. With only storage
		// granted, the toggle is refused with a message.
		start(null, "mobile");
		run("grant WRITE_EXTERNAL_STORAGE", "click ui showOptions", "wait 1", "click ui toggleRecording", "wait 1");
		Assert.False(get<optionsManager>("ui").allow_recording);
		Assert.Contains("RECORDING COULD NOT BE ENABLED.", screen());

		// The camera granted in recording's dialog starts no share: sharing answers its own request alone.
		start(null, "mobile");
		run("grant CAMERA", "click ui showOptions", "wait 1", "click ui toggleRecording", "wait 1");
		Assert.False(get<optionsManager>("ui").allow_recording);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("[sharing]"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void pauseSlowsTheRunToAStopAndResumeOrRestartGoOn()
	{
		start();
		play();
		pauseManager pm = get<pauseManager>("ui");
		// goBack during play pauses instead of leaving the level, and after half a second
		// Time.timeScale is exactly 0.
		run("click ui goBack", "wait 0.5");
		Assert.True(pm.gamePaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(get<navManager>("ui").missions_block.activeSelf);
		Assert.Contains("GAME PAUSED!", screen());
		run("click ui resumeGame", "wait 0.5");
		Assert.False(pm.gamePaused);
		Assert.True(Time.timeScale > 0f);
		Assert.DoesNotContain("GAME PAUSED!", screen());

		// Restarting from the pause screen must clear the paused flag and land in the game menu.
		run("click ui pauseGame", "wait 0.5", "click ui restartFromPause", "wait 0.5");
		Assert.False(pm.gamePaused);
		Assert.Equal("game", get<navManager>("ui").currentMenu);
		Assert.DoesNotContain("GAME PAUSED!", screen());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void quittingFromPauseLeavesNoPauseScreenOverTheLevelList()
	{
		start();
		play();
		// Leaving from the pause screen must reach the level list with the screen at index 6 off
		// and no pause text left behind.
		run("click ui pauseGame", "wait 0.5", "click ui hideGameOver_select", "wait 1.5");
		navManager nm = get<navManager>("ui");
		Assert.Equal("level_select", nm.currentMenu);
		Assert.False(nm.uiScreens[6].activeSelf);
		Assert.DoesNotContain("GAME PAUSED!", screen());
	}

	[Fact]
	public void theStatisticsPopupShowsTheSavedStatsAndTheFavouriteRobot()
	{
		// 2500 m run, 10 shots 5 hits, mission index 3 reached.
		start("1000_10_0_7_2500_3_0_12_90_10_5_1_4_2", "mobile");
		// The figures come from the fields named above: 2500 m divided by 1000 and shown with two
		// decimals is 2.50 KM, and 5 hits out of 10 shots is 50%.
		run("click ui showStats", "click pg showStatsRobot", "wait 1");
		string s = screen();
		Assert.Contains("2.50 KM", s);
		Assert.Contains("50%", s);
		Assert.Contains("ROBOTS UNLOCKED: 1 / 5", s);
		Assert.Contains("MODEL CB-01", s);
		Assert.Contains("MISSIONS COMPLETED: 3 / 100", s);
		run("click ui goBack", "wait 1");
		Assert.DoesNotContain("KM", screen());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aMissionReachedInPlayPaysItsRewardAndTheListMovesOn()
	{
		// Mission index 1 (crates), 4 of 5 done; a sixth crate during the reward's delay pays nothing more.
		string prefs = start("100_0_0_0_0_1_4_0_0_0_0_1_0_0", "mobile");
		play();
		// The first crate makes 5 of 5 and pays 25 + 5 x 1 = 30 coins, taking coins from 100 to
		// 130 and the mission index from 1 to 2. The second crate lands inside the reward delay.
		run("wait 0.3", "click gc destroyCrate", "click gc destroyCrate", "wait 1");
		Assert.Contains("REWARD: +30 COINS!", screen());
		progressController pg = get<progressController>("pg");
		Assert.Equal(2, pg.currentMission);
		Assert.Equal(130, pg.coins);

		// The missions popup's list marks the next mission and promises what it pays (25 + 5 x index).
		// On a 16:10 screen the list gets the taller background and mask.
		Camera.main.aspect = 1.6f;
		// Falling into the pit ends the run. After six seconds goBack returns to the menus, and
		// createMissionUI builds the list that showMissionInfo opens.
		run("touch pit", "wait 6", "click ui goBack", "wait 1", "click ui showMissionInfo", "click pg createMissionUI", "wait 1");
		Assert.Equal(1470f, pg.mission_bg.sizeDelta.y);
		Assert.Equal(1450f, pg.mission_mask.sizeDelta.y);
		Assert.True(screen().Contains("missions_label: 3 / 100"), screen());
		// Item 2 is the new current mission, so it promises 25 + 5 x 2 = 35 coins and plays
		// active. Item 1, just finished, is disabled.
		Assert.Contains("REWARD: 35 COINS!", pg.missionItems[2].mission_title.text);
		Assert.Equal("active", pg.missionItems[2].mission_anim.state);
		Assert.Equal("disabled", pg.missionItems[1].mission_anim.state);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void energyLeftMissionsAreCheckedAtTheFinishAndACratesMissionIsNot()
	{
		foreach (int mission in new[] { 76, 70 })
		{
			start("0_0_0_0_0_" + mission + "_0_0_0_0_0_1_0_0");
			play();
			// A blank object tagged Finish is created and touched to end the level.
			GameObject finish = placeholders.blank("finish", null);
			finish.tag = "Finish";
			run("touch finish", "wait 1");
			// Mission 76 is checked at the finish and moves on to 77. Mission 70 is not checked
			// and stays at 70.
			Assert.Equal(mission == 76 ? 77 : 70, get<progressController>("pg").currentMission);
		}
	}

	[Fact]
	public void thePlatformServicesTakeTheGamesCallsAndTheHostsAnswers()
	{
		start();
		run("click mh submitAchievement cb_ach_hh_boss", "click mh setLeaderBoard lb_forest", "click mh submitScore 4200", "click mh completeLevel 4200", "click mh shareGame");
		// The achievement is logged under its mapped id, and the score goes to the leaderboard set
		// just before it.
		Assert.Contains(EngineHost.log, l => l.Contains("\"GP_ACHIEVEMENT_ID_HH_BOSS\""));
		Assert.Contains(EngineHost.log, l => l.Contains("4200 to \"lb_forest\""));
		Assert.Contains(EngineHost.log, l => l.Contains("Level Completed = 4200"));
		Assert.Contains(EngineHost.log, l => l.StartsWith("[sharing]"));

		run("click mh rateGame", "rate DECLINED");
		Assert.Equal("decline", PlayerPrefs.GetString("cbs_rate_option"));
		// Rate popup lines are counted before and after a second rateGame. The count stays the
		// same once the player has declined.
		int popups = EngineHost.log.FindAll(l => l.Contains("rate popup:")).Count;
		run("click mh rateGame");
		Assert.Equal(popups, EngineHost.log.FindAll(l => l.Contains("rate popup:")).Count);

		run("grant notifications", "click mh askNotifcationPermission");
		Assert.Contains(EngineHost.log, l => l.Contains("Free gift ready!"));

		// Losing focus in play pauses the game.
		play();
		// A focus loss sent to the app must pause the level within half a second.
		run("app OnApplicationFocus false", "wait 0.5");
		Assert.True(get<pauseManager>("ui").gamePaused);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void keysControllerButtonsAndTouchesSteerTheRobot()
	{
		start();
		charController c = play();
		// The stick first: a key held raises the stick's dead zone until its release is seen.
		run("axis Horizontal -1");
		Assert.True(c.touchLeft);
		run("axis Horizontal 0");
		Assert.False(c.touchLeft);
		float x = c.playerStrafeObject.localPosition.x;
		run("key RightArrow down", "wait 0.1");
		Assert.True(c.playerStrafeObject.localPosition.x > x);
		run("key RightArrow up", "key UpArrow down");
		Assert.True(c.jetpack);
		run("key UpArrow up", "key X down");
		Assert.False(c.jetpack);
		Assert.True(c.shooting);
		run("key X up");
		Assert.False(c.shooting);
		// A release in a frame without a physics step is seen too: one frame in six has none, and
		// each round moves the release one frame on.
		for (int i = 0; i < 6; i++)
		{
			run("key RightArrow down");
			EngineHost.step(2);
			run("key RightArrow up");
			// touchRight must already be false on the frame of the release, before the three
			// further steps.
			Assert.False(c.touchRight);
			EngineHost.step(3);
		}
		// A drag from x 100 to 160 is 60 to the right of its start. Moving to 40 puts it 60 to the
		// left, so the side flag flips, and endDrag clears it.
		run("click char startDrag 100,0", "click char moveDrag 160,0");
		Assert.True(c.touchRight);
		run("click char moveDrag 40,0");
		Assert.True(c.touchLeft);
		run("click char endDrag");
		Assert.False(c.touchRight);

		run("button Options down", "button Options up");
		Assert.True(get<pauseManager>("ui").gamePaused);
		run("button Cancel down", "button Cancel up");
		Assert.False(get<pauseManager>("ui").gamePaused);
		// The joystick name is registered first so ControllerCheck can find an attached
		// controller.
		run("joystick Controller (Xbox One For Windows)", "click ui ControllerCheck");
		Assert.True(cbSystemManager.controller_attached);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void thePcMenuControllerWalksTheSameScreens()
	{
		start();
		GameObject[] screens = get<navManager>("ui").uiScreens;
		// The uipc calls are checked against navManager's screen array: index 1 for world mode, 2
		// for the levels, 0 after two goBacks and 3 for the workshop.
		run("click uipc showWorldMode", "wait 1");
		Assert.True(screens[1].activeSelf);
		Assert.Contains("header_title: WORLD MODE", screen());
		run("click uipc showWorldLevels 1", "wait 1");
		Assert.True(screens[2].activeSelf && EngineHost.find("levels of world 1").activeSelf);
		Assert.Contains("header_title: 1. HANGAR", screen());
		run("click uipc goBack", "wait 1", "click uipc goBack", "wait 1");
		Assert.True(screens[0].activeSelf && !screens[1].activeSelf && !screens[2].activeSelf);
		run("click uipc showRobotWorkshop", "wait 1");
		Assert.True(screens[3].activeSelf);
		Assert.Contains("header_title: ROBOT WORKSHOP", screen());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void postProcessingIsOffAndItsMaterialsAreMadeOncePerShaderAndDisposed()
	{
		start();
		optionsManager om = get<optionsManager>("ui");
		Assert.False(om.pp.enabled);
		Assert.Null(om.pp.profile);

		// The factory hands back the same material for a repeated shader name and a different one
		// for another name. The material's name is the shader path's last part after a PostFX
		// prefix.
		var factory = new MaterialFactory();
		Material uber = factory.Get("Hidden/Post FX/Uber Shader");
		Assert.Equal("PostFX - Uber Shader", uber.name);
		Assert.Same(uber, factory.Get("Hidden/Post FX/Uber Shader"));
		Assert.NotSame(uber, factory.Get("Hidden/Post FX/Blit"));
		// After Dispose and one step the material compares equal to null, which is Unity's test
		// for a destroyed object, and the next Get makes a fresh one.
		factory.Dispose();
		EngineHost.step(1);
		Assert.True(uber == null);
		Assert.NotSame(uber, factory.Get("Hidden/Post FX/Uber Shader"));

		// Holding the up arrow must spin the wheel with a negative x angular velocity and put a
		// positive _MotionAmount into its motion vector material.
		run("key UpArrow down", "wait 0.5");
		Assert.True(get<Rigidbody>("wheel").angularVelocity.x < 0f);
		Assert.True(get<ExampleWheelController>("wheel").motionVectorRenderer.material.floats[Shader.PropertyToID("_MotionAmount")] > 0f);
	}
}
