/*
 * Drives endless mode end to end through the host. Each test starts a fresh game, optionally
 * opening endless mode, and enters a world with menu clicks. It then touches colliders by name,
 * lets simulated seconds pass, and checks the controllers, PlayerPrefs and the text on screen.
 * Highscores are seeded and read back through PlayerPrefs keys. Every test ends by asserting that
 * the host logged no errors.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class endlessTests
{
	// A fresh game on the home screen; with unlocked, endless mode is open as finishing the tutorial leaves it.
	static gameController start(bool unlocked)
	{
		game.start();
		// The unlock goes by name through SendMessage with the value 1; the third test makes the
		// same call directly on gc.pg.
		if (unlocked) EngineHost.find("pg").SendMessage("showGameModeUnlock", 1);
		return gameController.ggc;
	}

	static void play(int world)
	{
		// Each click is followed by simulated time, so the menu and then the level get frames to
		// react before the next step.
		program.run("click ui showEndlessMode");
		EngineHost.wait(0.5f);
		program.run("click ll playEndless " + world);
		EngineHost.wait(1f);
	}

	[Fact]
	public void anEndlessRunFromTheMenuPassesSectorsAndEndsInTheGameOverThatSavesTheHighscore()
	{
		gameController gc = start(true);
		play(0);
		Assert.Equal("endless", gc.gameType);
		Assert.Equal("deathrun_endless_levels", gc.lm.current_scene);
		Transform trigger = EngineHost.find("sectorCollider").transform;
		// The trigger's world z is read before any touch, so the later assertion can measure its
		// 50-unit move.
		float z = trigger.position.z;
		program.run("touch sectorCollider");
		program.run("touch sectorExit");
		// The next section is laid out 50 further on, the trigger moves with it, the passed one scores.
		Assert.Equal(200f, endlessController.elc.spawnPoint);
		// For example, a trigger that started at z = 100 must now stand at 150.
		Assert.Equal(z + 50f, trigger.position.z);
		Assert.Equal(1, endlessController.elc.sectors_passed);
		// One passed sector is worth 25 points, and the later game over stores this as the world 0
		// highscore.
		Assert.Equal(25, gc.score);
		Assert.True(gc.meters_run > 0f);

		program.run("touch deathZone");
		// Five seconds cover the death and the switch to the game-over menu.
		EngineHost.wait(5f);
		Assert.Equal("game_over", gc.nm.currentMenu);
		Assert.Equal(25, PlayerPrefs.GetInt("rdr_endless_world_0_hs"));
		program.run("click ui hideGameOver_select");
		EngineHost.wait(0.5f);
		// After leaving game over, the endless screen lists the saved 25 on the world 0 card.
		Assert.Contains("endless 0 highscore: HIGHSCORE: 25", EngineHost.screen());
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void theEndlessCardsShowEachOpenWorldsHighscore()
	{
		start(true);
		// World 1 gets the locked key set to 1 and world 2 none; the assertions below expect card
		// 1 open and card 2 locked.
		PlayerPrefs.SetInt("rdr_world_locked_1", 1);
		// Seeds highscores of 1000, 2000, 3000 and 4000 for worlds 0 to 3.
		for (int w = 0; w < 4; w++) PlayerPrefs.SetInt("rdr_endless_world_" + w + "_hs", 1000 * (w + 1));
		program.run("click ui showEndlessMode");
		EngineHost.wait(0.5f);
		// The expected number uses the n0 format in the current culture, so under an English
		// culture the card must read 1,000.
		Assert.Contains("endless 0 highscore: HIGHSCORE: " + 1000.ToString("n0"), EngineHost.screen());
		Assert.Contains("endless 1 highscore: HIGHSCORE: " + 2000.ToString("n0"), EngineHost.screen());
		endlessWorldInfo[] cards = EngineHost.find("ll").GetComponent<levelLoader>().endlessWorldContainers;
		Assert.False(cards[1].locked);
		Assert.True(cards[2].locked);
		// A locked card still carries its world's stored highscore, here 3000 for world 2.
		Assert.Equal(3000, cards[2].highscore);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void lockedEndlessModeAnswersWithTheErrorPopupAndTheOpenMenuGoesBackHome()
	{
		gameController gc = start(false);
		program.run("click ui showEndlessMode");
		EngineHost.wait(0.5f);
		// The menu stays on home because the mode is still locked.
		Assert.Equal("home", gc.nm.currentMenu);
		Assert.StartsWith("YOU HAVEN'T UNLOCKED THIS GAME MODE YET.", gc.pg.error_text.text);
		// Cleared so the next assertion proves playEndlessLocked writes the message again, rather
		// than it lingering from the first click.
		gc.pg.error_text.text = "";
		program.run("click ll playEndlessLocked");
		Assert.StartsWith("YOU HAVEN'T UNLOCKED THIS GAME MODE YET.", gc.pg.error_text.text);

		// Open: showEndless is the endless menu (screen 5), and Back leaves it for home.
		gc.pg.showGameModeUnlock(1);
		program.run("click ui hidePopup");
		program.run("click ll showEndless");
		program.run("click ui goBack");
		EngineHost.wait(0.5f);
		Assert.Equal("home", gc.nm.currentMenu);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aSectorScoresOnceAndTheHighscoreOnlyRisesAndARestartBeginsAfresh()
	{
		gameController gc = start(true);
		// A stored highscore of 100 means the run's 25 points must not replace it.
		PlayerPrefs.SetInt("rdr_endless_world_2_hs", 100);
		PlayerPrefs.SetInt("rdr_world_locked_2", 1);
		play(2);
		float z = EngineHost.find("sectorCollider").transform.position.z;
		program.run("touch sectorExit");
		// The second touch of the same exit adds nothing, so the score stays at 25 rather than 50.
		program.run("touch sectorExit");
		Assert.Equal(25, gc.score);
		program.run("touch deathZone");
		EngineHost.wait(5f);
		Assert.Equal("game_over", gc.nm.currentMenu);
		Assert.Equal(100, PlayerPrefs.GetInt("rdr_endless_world_2_hs"));
		// No new-highscore badge appears, since 25 is below the stored 100.
		Assert.False(gc.go.new_hs.activeSelf);

		program.run("click go restartGame");
		EngineHost.wait(0.5f);
		Assert.Equal(0, gc.score);
		Assert.Equal(0, endlessController.elc.sectors_passed);
		// After the restart, the sector trigger is back at the z read before any touch.
		Assert.Equal(z, EngineHost.find("sectorCollider").transform.position.z);
		Assert.Empty(EngineHost.errors);
	}
}
