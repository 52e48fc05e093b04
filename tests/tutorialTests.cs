/*
 * Drives tutorial levels with scripted clicks and touches, and advances engine time with waits
 * between them. Each test starts a fresh game through the shared play helper. It then checks the
 * menu, the tutorial step and the unlock flags through the returned level loader, and ends by
 * asserting that no engine errors were logged.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class tutorialTests
{
	// A fresh game on that level once the camera has glided over it (or a boss level's 2 s intro has passed).
	internal static levelLoader play(int world, int lid)
	{
		game.start();
		return game.play(world, lid, 3f);
	}

	[Fact]
	public void finishingTheLastTutorialLevelUnlocksTheHangarAndThenEndlessMode()
	{
		levelLoader ll = play(0, 3);
		Assert.True(ll.startBtnObject.activeSelf);
		program.run("click ll startTutorial");
		EngineHost.wait(0.5f);
		// Step names keep counting across levels, so this level's step is 6, just as level 1's is
		// 4.
		program.run("touch tut_target_6");
		program.run("touch tut_finish_6");
		EngineHost.wait(8f);
		Assert.Equal("game_over", ll.nm.currentMenu);
		// The world unlock is checked both in saved prefs and on the world container.
		Assert.Equal(1, PlayerPrefs.GetInt("rdr_world_locked_1"));
		Assert.False(ll.worldContainers[1].locked);
		Assert.Equal(0, ll.gc.pg.game_modes);
		// Closing the new world's popup looks for the next unlock: endless mode.
		program.run("click ui hidePopup");
		EngineHost.wait(1f);
		Assert.Equal(1, ll.gc.pg.game_modes);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void theFirstTutorialLevelRunsItsThreeStepsOneAfterTheOtherBeforeItsGameOver()
	{
		levelLoader ll = play(0, 0);
		tutController tut = levelContainer.wlc.tut;
		// Each pass plays one step: start it, show and hide the help, hit the target, then finish.
		for (int step = 1; step <= 3; step++)
		{
			Assert.Equal(step, tut.currentStep);
			Assert.True(ll.startBtnObject.activeSelf);
			program.run("click ll startTutorial");
			EngineHost.wait(0.5f);
			program.run("touch tut_help_" + step);
			Assert.True(ll.tutHelp.activeSelf);
			program.run("leave tut_help_" + step);
			EngineHost.wait(0.6f);
			Assert.False(ll.tutHelp.activeSelf);
			program.run("touch tut_target_" + step);
			Assert.Equal(1, tut.targetsHit);
			program.run("touch tut_finish_" + step);
			EngineHost.wait(1f);
			// Step 3 is the last, so there is no next-step panel to check.
			if (step == 3) break;
			// Steps 1 and 2 end on the "next step" panel; the next step starts afresh behind a fade.
			Assert.True(ll.stepContainers[6].activeSelf);
			Assert.Equal("game", ll.nm.currentMenu);
			program.run("click ll nextTutorial");
			EngineHost.wait(1f);
			Assert.True((step == 1 ? tut.step2_container : tut.step3_container).activeSelf);
		}
		// After the last step, game over records a score and unlocks level 1.
		EngineHost.wait(6f);
		Assert.Equal("game_over", ll.nm.currentMenu);
		Assert.True(PlayerPrefs.GetInt("rdr_lvl_score_0") > 0);
		Assert.False(ll.levelInfoContainers[1].locked);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void runningOutOfEnergyInATutorialLevelRestartsItsStepInsteadOfFailingIt()
	{
		levelLoader ll = play(0, 1);
		charController ch = ll.gc.char_obj;
		program.run("click ll startTutorial");
		program.run("touch tut_target_4");
		// Waits one second at a time until energy runs out, giving up after 120 seconds.
		for (int s = 0; s < 120 && ch.energy > 0f; s++) EngineHost.wait(1f);
		EngineHost.wait(2f);
		Assert.Equal("game", ll.nm.currentMenu);
		Assert.Equal(4, levelContainer.wlc.tut.currentStep);
		Assert.True(ll.startBtnObject.activeSelf);
		// The restarted step has zero score, and the next level stays locked.
		Assert.Equal(0, ll.gc.score);
		Assert.True(ll.levelInfoContainers[2].locked);
		program.run("click ll startTutorial");
		EngineHost.wait(0.5f);
		program.run("touch tut_finish_4");
		EngineHost.wait(8f);
		Assert.Equal("game_over", ll.nm.currentMenu);
		Assert.False(ll.levelInfoContainers[2].locked);
		Assert.Empty(EngineHost.errors);
	}
}
