/*
 * Plays world levels through script lines (touches, scripted hits and key presses) and checks the
 * robot, the clock, energy, score, goals and what a finished or failed level saves. Each test
 * starts on a new prefs file and plays its level with 4 s to start. meetEveryGoal touches level
 * 4's coins and stars and breaks its three crates before the finish or the pit.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Jobs 3 (play a world level) and 5 (level end and game over), as the player runs them.
public class playTests
{
	/// <summary>
	/// gc and robot are read again on each use, so after a restart or a new level they reach the
	/// current objects.
	/// </summary>
	static gameController gc { get { return gameController.ggc; } }
	static charController robot { get { return EngineHost.find("char").GetComponent<charController>(); } }

	static void play(int world, int level)
	{
		game.start();
		game.play(world, level, 4f);
	}

	// The object of that name in the level being played.
	static GameObject thing(string name) { return EngineHost.all().Find(g => g.name == name && EngineHost.active(g)); }

	/// <summary>
	/// A shot is the X key held around a scripted hit on the named object, followed by 0.2 s before
	/// the next shot.
	/// </summary>
	static void shoot(string thing)
	{
		program.run("key X down");
		program.run("hit \"" + thing + "\"");
		program.run("key X up");
		EngineHost.wait(0.2f);
	}

	// Level 4's goals: its coins, the three stars and its three crates (three hits each).
	static void meetEveryGoal()
	{
		// Level 4's card gives the number of coins to touch, named coin 1 up to coins_needed.
		levelInfo card = gc.ll.levelInfoContainers[4];
		for (int i = 1; i <= card.coins_needed; i++) program.run("touch \"coin " + i + "\"");
		for (int i = 1; i <= 3; i++) program.run("touch \"star " + i + "\"");
		// i / 3 + 1 maps the nine shots to crates 1, 1, 1, 2, 2, 2, 3, 3, 3.
		for (int i = 0; i < 9; i++) shoot("crate " + (i / 3 + 1));
	}

	[Fact]
	public void aLevelChosenOnItsCardFliesInThenRunsTheRobotTheClockAndTheEnergy()
	{
		play(2, 30);
		Assert.Equal("cb_world_forest", gc.lm.current_scene);
		Assert.Equal(30, levelContainer.wlc.currentLevel);
		Assert.Equal("game", gc.nm.currentMenu);
		Assert.True(robot.gameActive);
		float energy = robot.energy, z = robot.playerObject.position.z, time = gc.timeTaken;
		// Over this second the energy must drop, the robot must move forward in z and the clock
		// must count the second to within 0.05 s.
		EngineHost.wait(1f);
		Assert.True(robot.energy < energy);
		Assert.True(robot.playerObject.position.z > z);
		Assert.InRange(gc.timeTaken - time, 0.95f, 1.05f);
		Assert.Equal(gc.FormatTime(gc.timeTaken), gc.timerText.text);
		Assert.Equal("0 / 6", gc.ui_goals_labels[1].text);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void theHangarObstaclesAnswerTheRobotAndItsShots()
	{
		play(1, 5);
		program.run("touch \"turret switch\"");
		program.run("touch \"ufo switch\"");
		program.run("touch \"kanon switch\"");
		Assert.True(thing("turret").GetComponent<turretController>().turretActive);
		Assert.True(thing("ufo").GetComponent<ufoController>().lookAtPlayer);
		Assert.True(thing("Kogel").activeSelf);
		targetHit swing = thing("targetTrigger").GetComponent<targetHit>();
		string[] shots = { "TurretBody", "flying_pickup", "spike_tyre", "spider", "vaas 1", "targetTrigger", "target 1", "bat 1" };
		foreach (string s in shots) shoot(s);
		// Every one of the eight shots lands. Only target 1 counts toward targets_level, and its
		// collider is then turned off.
		Assert.Equal(shots.Length, (int)gc.shots_hit);
		Assert.Equal(73, thing("turret").GetComponent<turretController>().health);
		Assert.Equal(1, gc.targets_level);
		Assert.False(thing("target 1").GetComponent<BoxCollider>().enabled);
		// The swinging target's hit effect ends 0.2 s after the shot, though the shot is gone.
		Assert.False(swing.objects[1].activeSelf);

		switchInfo door = thing("door").GetComponent<switchInfo>();
		program.run("touch \"switch " + door.correct_trigger + "\"");
		Assert.False(door.container.activeSelf);
		program.run("touch plank");
		Assert.False(thing("plank").GetComponent<plankController>().plank1.gameObject.activeSelf);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void anEnergyPickupRaisesTheRobotsEnergyOnceAndNotAnEmptyRobots()
	{
		play(1, 4);
		robot.energy = 0f;
		// A pickup touched while the energy is 0 is not counted.
		program.touch("energy 1");
		Assert.Equal(0, gc.energy_pickup);
		robot.energy = 0.5f;
		program.run("touch \"energy 1\"");
		// From 0.5 the pickup adds about a quarter. The second touch adds nothing, and the lower
		// bound leaves room for drain.
		Assert.InRange(robot.energy, 0.74f, 0.75f);
		program.run("touch \"energy 1\"");
		Assert.InRange(robot.energy, 0.73f, 0.75f);
		Assert.Equal(1, gc.energy_pickup);
		Assert.Equal(125, gc.score);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aLaserBreaksACrateOnItsThirdHitAndCountsItForTheGoal()
	{
		play(1, 4);
		shoot("crate 1");
		shoot("crate 1");
		Assert.Equal(0, gc.crates_level);
		// The first two hits score 27 and 32. The third breaks the crate and adds 37 for the hit
		// and 175 for the break, 271 in all.
		Assert.Equal(27 + 32, gc.score);
		shoot("crate 1");
		Assert.Equal(1, gc.crates_level);
		Assert.Equal(27 + 32 + 37 + 175, gc.score);
		Assert.Equal("1 / 3", gc.ui_goals_labels[2].text);
		// A fourth shot at the broken crate is fired but not hit: 4 fired, 3 hits, and still one
		// crate.
		shoot("crate 1");
		Assert.Equal(1, gc.crates_level);
		Assert.Equal(3, (int)gc.shots_hit);
		Assert.Equal(4, (int)gc.shots_fired);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aCoinCountsOnceAndFadesWithItsDistanceAhead()
	{
		play(1, 4);
		int coins = gc.pg.coins;
		program.run("touch \"coin 1\"");
		// A second touch of the same coin adds nothing.
		program.run("touch \"coin 1\"");
		Assert.Equal(1, gc.score);
		Assert.Equal(coins + 1, gc.pg.coins);
		Assert.Equal("1 / 10", gc.ui_goals_labels[1].text);

		float ahead = robot.playerStrafeObject.position.z;
		coinInfo near = thing("coin 2").GetComponent<coinInfo>(), mid = thing("coin 3").GetComponent<coinInfo>(), far = thing("coin 4").GetComponent<coinInfo>();
		// Alpha by distance ahead: a coin at 57.5 is about half faded, one at 70 is hidden, and
		// one brought to 20 is fully shown. Coin 2 is left in place and stays opaque.
		mid.transform.position = new Vector3(0f, 0f, ahead + 57.5f);
		far.transform.position = new Vector3(0f, 0f, ahead + 70f);
		EngineHost.step(1);
		Assert.Equal(1f, near.c[1].color.a);
		Assert.InRange(mid.c[1].color.a, 0.4f, 0.55f);
		// A coin beyond the draw range is hidden until the player nears it.
		Assert.Equal(0f, far.c[1].color.a);
		far.transform.position = new Vector3(0f, 0f, ahead + 20f);
		EngineHost.step(1);
		Assert.Equal(1f, far.c[1].color.a);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void finishingALevelSavesItsResultUnlocksTheNextAndReportsTheScore()
	{
		play(1, 4);
		meetEveryGoal();
		int coins = gc.pg.coins;
		// With every goal met, the finish must save level 4's score, three stars and completion,
		// unlock level 5, pay 25 coins and report the score.
		program.run("touch finish");
		EngineHost.wait(10f);
		int score = gc.score;
		Assert.Equal(score, PlayerPrefs.GetInt("rdr_lvl_score_4"));
		Assert.Equal(3, PlayerPrefs.GetInt("rdr_lvl_stars_4"));
		Assert.Equal(1, PlayerPrefs.GetInt("rdr_lvl_completed_4"));
		Assert.Equal(1, PlayerPrefs.GetInt("rdr_lvl_locked_5"));
		Assert.Equal(coins + 25, gc.pg.coins);
		Assert.Contains("[analytics] Level Completed = " + score, EngineHost.log);
		Assert.Contains(EngineHost.log, l => l.StartsWith("[leaderboards] Google Play: " + score + " to "));
		Assert.Contains("go_title: LEVEL 2-1", game.screen());

		// The level played again from its card: the second game over shows its title too.
		game.run("click ui hideGameOver_select", "wait 2", "click \"level 4\" playLevel", "wait 4", "touch finish", "wait 10");
		Assert.Contains("go_title: LEVEL 2-1", game.screen());
		program.run("click ll nextLevel");
		EngineHost.wait(3f);
		Assert.Equal(5, gc.currentLevel);
		Assert.True(robot.gameActive);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aRobotOutOfEnergyFailsTheLevelWithoutSavingAndCanRestartOrLeave()
	{
		play(1, 4);
		// Every goal of the level met before the robot falls: a failed level still pays no reward.
		meetEveryGoal();
		int coins = gc.pg.coins;
		// A fall into the pit ends the run with no save, no reward and one death counted.
		program.run("touch pit");
		EngineHost.wait(4f);
		Assert.False(robot.gameActive);
		Assert.Equal(coins, gc.pg.coins);
		Assert.Equal(0, PlayerPrefs.GetInt("rdr_lvl_completed_4"));
		Assert.Equal("game_over_failed", gc.nm.currentMenu);
		Assert.Contains("FAILED!", gc.go.go_title_failed.text);
		Assert.Equal(1, gc.pg.times_died);
		Assert.Equal(0, PlayerPrefs.GetInt("rdr_lvl_score_4"));
		Assert.Equal(0, PlayerPrefs.GetInt("rdr_lvl_locked_5"));
		Assert.Contains("[analytics] Level Failed", EngineHost.log);

		// restartGame resets the score to 0. After a second fall, hideGameOver_select returns to
		// the level list under the 2. HANGAR header.
		program.run("click go restartGame");
		EngineHost.wait(3f);
		Assert.True(robot.gameActive);
		Assert.Equal(0, gc.score);
		program.run("touch pit");
		EngineHost.wait(4f);
		program.run("click ui hideGameOver_select");
		EngineHost.wait(1f);
		Assert.Equal("level_select", gc.nm.currentMenu);
		Assert.Equal("2. HANGAR", gc.nm.header_title.text);
		Assert.Empty(EngineHost.errors);
	}
}
