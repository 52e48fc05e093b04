/*
 * Exercises the workshop, paid and unpaid purchases, ads, the free gift and the mobile energy
 * recharge, checking coins, robot state, popups, the prefs file and the log. Purchases go through
 * UnityPurchasing.testPurchase, and gift timers are written as DateTime.ToBinary text. tired()
 * leaves the robot about 2 s of energy. Restarts on the same prefs file show what was saved.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The workshop, the shop, ads, the free gift and the energy recharge (jobs 8 to 12).
public class shopTests
{
	/// <summary>
	/// Each property finds its component by name on every read, so it follows the objects of the
	/// latest start.
	/// </summary>
	static T get<T>(string name) { return game.get<T>(name); }
	static progressController pg { get { return get<progressController>("pg"); } }
	static navManager nm { get { return get<navManager>("ui"); } }
	static cbSystemManager cbs { get { return get<cbSystemManager>("ui"); } }
	static giftManager gm { get { return get<giftManager>("ui"); } }
	static rechargeManager rm { get { return get<rechargeManager>("rm"); } }
	/// <summary>
	/// In these tests robot 0 is the starting CB-01 and robot 1 is TOY-42.
	/// </summary>
	static robotInfo robot(int i) { return pg.robots[i].GetComponent<robotInfo>(); }

	// A PlayerPrefs file holding the given lines; by default a player who has finished the tutorial.
	static string prefs(params string[] lines) { return game.prefs(lines.Length > 0 ? lines : new[] { "int\trdr_world_locked_1\t1" }); }

	static string start(string file = null, string platform = "pc") { return game.start(file, platform); }

	static void play(int level) { game.play(1, level, 3f); }

	// The robot nearly out of energy (a full bar lasts some 40 s of running): it drains by itself in about 2 s.
	static void tired() { get<charController>("char").energy = 0.05f; }

	static void buy(string product) { UnityPurchasing.testPurchase(get<Purchaser>("mh"), product); }

	/// <summary>
	/// The timer is written in the same ToBinary form the timer test puts in its prefs file. mh's
	/// OnApplicationDidBecomeActive is then clicked before gift_ready is read.
	/// </summary>
	static void gift(DateTime timer)
	{
		PlayerPrefs.SetString("crashbots_gift_timer", timer.ToBinary().ToString());
		program.run("click mh OnApplicationDidBecomeActive");
	}

	[Fact]
	public void theWorkshopUpgradesARobotAndARobotPartIsCollected()
	{
		start();
		pg.coins = 300;
		program.run("click ui showRobotWorkshop");
		program.run("click pg changeRobot next");
		Assert.Equal("TOY-42", pg.robot_name_label.text);
		Assert.Equal("UNLOCK €2.29", pg.buy_price_label.text);
		program.run("click pg changeRobot prev");
		program.run("click ui showRobotUpgrade weapon");
		// The weapon upgrade costs 250 of the 300 coins and sets the second field of CB-01's
		// upgrade string to 1.
		program.run("click pg upgradePowerup");
		EngineHost.wait(2f);
		Assert.Equal(50, pg.coins);
		Assert.Equal("0_1_0_0_True_0_0_0_0_0_0_0", PlayerPrefs.GetString("CB-01_upgrades"));
		program.run("click ui hidePopup");
		program.run("click ui showRobotSelect");
		program.run("click pg selectRobot");

		// The part touched in play is recorded in TOY-42's eighth field, leaving five parts to
		// find.
		program.run("touch robotPart");
		EngineHost.wait(1f);
		Assert.Equal("0_0_0_0_False_0_0_1_0_0_0_0", PlayerPrefs.GetString("TOY-42_upgrades"));
		Assert.Contains("5</color> MORE PARTS", pg.rbu_subtitle.text);
		program.run("click pg closeRobotUnlockPopup");
		EngineHost.wait(1.5f);
		Assert.False(pg.robotUnlockPopup.activeSelf);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void paidPurchasesBringCoinsARobotAndEverythingAndSurviveARestart()
	{
		string file = start();
		program.run("click pg showShop");
		Assert.Equal("shop", nm.active_popup);
		// Tier 2 brings 2500 coins, and robot_2 unlocks robot 2 only. The restart must keep
		// unlock_all's three flags, the coins and every robot.
		buy("cb_iap_coins_tier_2");
		buy("cb_iap_robot_2");
		EngineHost.wait(2f);
		Assert.Equal(2500, pg.coins);
		Assert.True(robot(2).unlocked);
		Assert.False(robot(3).unlocked);
		buy("cb_iap_unlock_all");
		EngineHost.wait(1f);

		start(file);
		Assert.True(cbs.ads_removed && cbs.coins_doubled && cbs.unlock_all);
		Assert.Equal(2500, pg.coins);
		Assert.All(pg.robots, r => Assert.True(r.GetComponent<robotInfo>().unlocked));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void theStoreAnswersUnpaidSoNothingIsBought()
	{
		start();
		program.run("click mh BuyNonConsumable remove_ads");
		Assert.True(EngineHost.log.LastIndexOf("[ios] hide preloader") > EngineHost.log.LastIndexOf("[ios] show preloader"));
		program.run("click mh BuyConsumable tier3");
		program.run("click mh RestorePurchases");
		// A click cannot send what only the store's answer calls.
		game.run("click pg buyCoins 10000", "click ui removeAds", "click ui enableCoinDoubler", "click pg robotBought 3", "click ui unlockAll");
		EngineHost.wait(1f);
		// Nothing is granted, no cb_ key reaches the prefs file and the coins stay at 0.
		Assert.False(cbs.ads_removed || cbs.coins_doubled || cbs.unlock_all || robot(3).unlocked);
		Assert.DoesNotContain("cb_", File.ReadAllText(EngineHost.prefsFile));
		Assert.Equal(0, pg.coins);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aWatchedRewardedAdPaysItsCoins()
	{
		start();
		program.run("click mh showRewardedAd coins");
		EngineHost.wait(2f);
		Assert.Equal(250, pg.coins);
		Assert.Equal("250", pg.coins_label.text);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void anInterstitialFollowsALostLevelAndStartsTheRemoteCooldown()
	{
		start(prefs());
		optionsManager om = get<optionsManager>("ui");
		// The 75 s cooldown comes from the remote settings that game.start delivers.
		Assert.Equal(75f, om.ads_cooldown);
		play(4);
		tired();
		EngineHost.wait(5f);
		Assert.Equal("game_over_failed", nm.currentMenu);
		Assert.Contains("[ads] show video \"video\"", EngineHost.log);
		Assert.False(om.adready);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void theFirstFreeGiftIsAToyPartThenTheTimerRunsAndNotificationsAreSet()
	{
		start();
		// The first opening gives TOY-42 part 0 and restarts the timer just under twelve hours.
		Assert.True(gm.gift_ready);
		program.run("click ui openGift");
		EngineHost.wait(3f);
		Assert.Equal(1, robot(1).pieces_found[0]);
		Assert.False(gm.gift_ready);
		Assert.StartsWith("11:59:5", gm.gift_time_label.text);
		program.run("click pg closeRobotUnlockPopup");
		EngineHost.wait(1f);
		Assert.Equal("notification", nm.active_popup);
		program.run("click ui hideNotificationPopup true");
		Assert.Contains("notification set!", EngineHost.log);
		program.run("click ui openGift");
		Assert.StartsWith("COME BACK", pg.error_text.text);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void onMobileARobotOutOfEnergyIsRechargedOnceForCoins()
	{
		start(prefs(), "mobile");
		pg.coins = 500;
		play(4);
		// The safe zone is touched before the drain. The recharge for 100 coins takes the coins
		// from 500 to 400 and resumes the run.
		program.run("touch safeZone");
		tired();
		EngineHost.wait(3f);
		Assert.True(rm.energy_popup_active);
		Assert.Equal("100 COINS", rm.coin_btn_label.text);
		program.run("click rm rechargeEnergy coins");
		EngineHost.wait(5f);
		Assert.Equal(400, pg.coins);
		Assert.True(get<charController>("char").gameActive);
		// A second drain fails the level instead of offering the recharge again.
		tired();
		EngineHost.wait(5f);
		Assert.Equal("game_over_failed", nm.currentMenu);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void anUpgradeIsRefusedWithoutTheCoinsAndCostsMoreEachLevel()
	{
		start();
		program.run("click ui showRobotWorkshop");
		program.run("click ui showRobotUpgrade jetpack");
		program.run("click pg upgradePowerup");
		Assert.Equal("coins_buy", nm.active_popup);
		Assert.Equal("", PlayerPrefs.GetString("CB-01_upgrades"));
		program.run("click ui hidePopup");
		// With 750 coins, two jetpack upgrades use up every coin and reach level 2, so the third
		// attempt opens coins_buy again.
		pg.coins = 750;
		program.run("click pg upgradePowerup");
		program.run("click ui hidePopup");
		program.run("click pg upgradePowerup");
		program.run("click ui hidePopup");
		program.run("click pg upgradePowerup");
		EngineHost.wait(2f);
		Assert.Equal(0, pg.coins);
		Assert.Equal(2, robot(0).jetpack_level);
		Assert.Equal("coins_buy", nm.active_popup);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aLockedRobotIsUnlockedOnlyByAllItsPartsNotByAnUnpaidPurchase()
	{
		string file = start();
		program.run("click ui showRobotWorkshop");
		program.run("click pg changeRobot next");
		// buyRobot without a paid answer leaves TOY-42 locked, so selectRobot keeps robot 0 and
		// its lasers.
		program.run("click pg buyRobot");
		program.run("click pg selectRobot");
		Assert.False(robot(1).unlocked);
		Assert.Equal(0, pg.currentRobot);
		Assert.Same(robot(0).rb_bullets[0], get<charController>("char").lasers[0]);
		Assert.DoesNotContain("[analytics] Robots : Select : TOY-42", EngineHost.log);
		// Parts 0, 2, 3 and 4 plus the touched part still leave it locked. Part 5 completes the
		// set and unlocks it.
		foreach (int part in new[] { 0, 2, 3, 4 }) pg.collectPartUI("toy", part);
		Assert.False(robot(1).unlocked);
		program.run("touch robotPart");
		Assert.False(robot(1).unlocked);
		pg.collectPartUI("toy", 5);
		Assert.True(robot(1).unlocked);
		program.run("click pg changeRobot next");
		program.run("click pg selectRobot");
		EngineHost.step(1);

		start(file);
		Assert.Equal(1, pg.currentRobot);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aGiftComesOnlyOnceItsTimerHasRunOut()
	{
		// The timer is written 3 s short of 43200 s (twelve hours) ago, with the first gift
		// already taken. The gift becomes ready only after a 4 s wait.
		start(prefs("int\tcrashbots_first_gift\t1", "string\tcrashbots_gift_timer\t" + DateTime.Now.AddSeconds(3 - 43200).ToBinary()));
		Assert.False(gm.gift_ready);
		program.run("click ui openGift");
		Assert.StartsWith("COME BACK", pg.error_text.text);
		EngineHost.wait(4f);
		Assert.True(gm.gift_ready);
		Assert.Equal("00:00:00", gm.gift_time_label.text);

		gift(DateTime.Now.AddHours(-1));
		Assert.False(gm.gift_ready);
		gift(DateTime.Now.AddHours(-13));
		Assert.True(gm.gift_ready);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void aGiftPartGoesToTheMachineOnceTheOtherRobotsAreBuilt()
	{
		start();
		for (int r = 1; r <= 3; r++) buy("cb_iap_robot_" + r);
		program.run("click pg closeRobotUnlockPopup");
		EngineHost.wait(2.5f);
		// Gifts are opened, each after a timer thirteen hours old, up to 30 times until robot 4
		// has a part. The part found must be index 1.
		for (int i = 0; i < 30 && Array.IndexOf(robot(4).pieces_found, 1) < 0; i++)
		{
			gift(DateTime.Now.AddHours(-13));
			program.run("click ui openGift");
			EngineHost.wait(4f);
		}
		Assert.Equal(1, robot(4).pieces_found[1]);
		Assert.Empty(EngineHost.errors);
	}
}
