using System.Linq;
using UnityEngine;
using Xunit;

public class bossTests
{
	// The player holds fire and shoots whichever door stands open, runs over the boss's return mover when
	// it is laid and takes the energy and stars the boss drops, until the fight ends or the time is up.
	static void fight(levelLoader ll, bossTarget[] doors, BoxCollider returner, GameObject[] drops, float seconds)
	{
		program.run("key X down");
		for (float t = 0f; t < seconds && ll.nm.currentMenu == "game"; t += 0.1f)
		{
			foreach (bossTarget door in doors)
			{
				if (door.active && door.health > 0f) program.run("hit " + door.name);
			}
			if (returner.enabled) program.run("touch " + returner.name);
			foreach (GameObject drop in drops)
			{
				if (drop.activeSelf) program.run("touch " + drop.name);
			}
			EngineHost.wait(0.1f);
		}
		program.run("key X up");
		EngineHost.wait(2f);
	}

	[Fact]
	public void theHangarBossShotDownCompletesTheLevelWithTheStarsItDroppedAndShowsTheGameOverScreen()
	{
		levelLoader ll = tutorialTests.play(1, 28);
		hangarBoss boss = ll.boss1;
		Assert.True(boss.bossActive);
		fight(ll, boss.targetDoors, boss.moveForward_obj_trigger, boss.pickups.Concat(boss.Stars).ToArray(), 120f);
		Assert.True(boss.health <= 0f);
		Assert.Equal("game_over", ll.nm.currentMenu);
		Assert.Contains("[achievements] Google Play: unlock \"GP_ACHIEVEMENT_ID_HANGAR_BOSS\"", EngineHost.log);
		Assert.Equal(3, PlayerPrefs.GetInt("rdr_lvl_stars_28"));
		Assert.Equal(1, PlayerPrefs.GetInt("rdr_lvl_locked_29"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aPhaseMarkReachedWhileAStepEndsStartsTheNewPhaseAtItsFirstStep()
	{
		levelLoader ll = tutorialTests.play(1, 28);
		hangarBoss boss = ll.boss1;
		for (int f = 0; f < 600 && !boss.targetDoors.Any(d => d.active); f++) EngineHost.step(1);
		// The fifth hit comes as the spikes step has laid its last obstacle and waits half a second to move on.
		boss.health = 800f;
		boss.obstacles_spawned = boss.max_obstacles - 1;
		for (int f = 0; f < 600 && boss.obstacles_spawned < boss.max_obstacles; f++) EngineHost.step(1);
		bossTarget door = boss.targetDoors.First(d => d.active);
		door.health = 1f;
		program.run("key X down");
		program.run("hit " + door.name);
		Assert.Equal(2, boss.boss_fase);
		EngineHost.wait(1f);
		Assert.Equal(0, boss.fase_step);
		Assert.Equal("spikes", boss.currentStep);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void theForestAndHauntedHouseBossesAreFoughtInTheirOwnWorldScenes()
	{
		levelLoader ll = tutorialTests.play(2, 53);
		Assert.Equal("cb_world_forest", ll.lm.current_scene);
		forestBossController forest = ll.boss2;
		Assert.True(forest.bossActive);
		// Every crate still lies ahead, so a log's crate finds none free and tries again later.
		foreach (GameObject crate in forest.crate_pickups)
		{
			crate.SetActive(true);
			crate.transform.position = new Vector3(0f, 0f, 10000f);
		}
		fight(ll, forest.targetDoors, forest.moveForward_obj_trigger, forest.pickups, 120f);
		Assert.Equal("game_over", ll.nm.currentMenu);
		Assert.Equal(1, PlayerPrefs.GetInt("rdr_lvl_locked_54"));

		ll = tutorialTests.play(3, 78);
		Assert.Equal("cb_world_haunted_house", ll.lm.current_scene);
		hhBoss house = ll.boss3;
		Assert.True(house.bossActive);
		fight(ll, house.targetDoors, house.moveForward_obj_trigger, house.pickups, 120f);
		Assert.Equal("game_over", ll.nm.currentMenu);
		Assert.Contains("[achievements] Google Play: unlock \"GP_ACHIEVEMENT_ID_HH_BOSS\"", EngineHost.log);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void runningOutOfEnergyInABossFightPausesTheBossAndFailsTheLevelAndARestartFightsItAfresh()
	{
		levelLoader ll = tutorialTests.play(1, 28);
		hangarBoss boss = ll.boss1;
		fight(ll, boss.targetDoors, boss.moveForward_obj_trigger, new GameObject[0], 6f);
		Assert.True(boss.health < 1000f);
		// The robot runs over a floor segment's mover, which switches its trigger off.
		program.run("touch " + boss.parent.background_triggers[0].name);
		Assert.False(boss.parent.background_triggers[0].enabled);
		for (int s = 0; s < 120 && ll.nm.currentMenu == "game"; s++) EngineHost.wait(1f);
		EngineHost.wait(1f);
		Assert.False(boss.bossActive);
		Assert.Contains("FAILED!", ll.go.go_title_failed.text);
		Assert.Equal(0, PlayerPrefs.GetInt("rdr_lvl_score_28"));
		program.run("click go restartGame");
		EngineHost.wait(3f);
		Assert.True(boss.bossActive);
		Assert.Equal(1000f, boss.health);
		Assert.Equal(1, boss.boss_fase);
		Assert.True(boss.parent.background_triggers[0].enabled);
		Assert.True(ll.gc.char_obj.gameActive);
		Assert.Empty(EngineHost.errors);
	}
}
