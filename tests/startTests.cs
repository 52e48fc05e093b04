/*
 * Saves a coin count in one run, then restarts the game from that run's prefs on mobile and checks
 * the home menu and the coin and mobile labels.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class startTests
{
	[Fact]
	public void theGameStartsOnTheHomeScreenWithTheCoinsSavedInTheLastRunAndThePlatformsLayout()
	{
		string prefs = game.start();
		progressController pg = EngineHost.find("pg").GetComponent<progressController>();
		pg.coins = 1234;
		pg.saveProgress();
		EngineHost.step(1);

		game.start(prefs, "mobile");
		EngineHost.wait(1f);
		Assert.Equal("home", EngineHost.find("ui").GetComponent<navManager>().currentMenu);
		// The label shows the count with group separators, as the "n0" format gives.
		Assert.Equal(1234.ToString("n0"), EngineHost.find("pg").GetComponent<progressController>().coins_label.text);
		Assert.Contains("wm_completion_mobile_label", game.screen());
		Assert.Empty(EngineHost.errors);
	}
}
