/*
 * Tests the in-mission shop component found on the mission object. They cover buying health and
 * bullets for 400 cash, the lack-of-cash panel, timed notices and the two-gun ammo refills. Shop
 * saves the cash under the TotalDoller key, then builds the mission and steps one frame so the
 * shop's startup runs before any test call. Opening a shop panel sets Time.timeScale to 0 and
 * closing it sets it back to 1, so timing is checked through EngineLoop game time. AssertPaidFrom
 * checks the animated cash count that follows a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// The cash is saved before Mission() runs, and the single Step lets the shop's startup finish
	/// before the test calls into it.
	/// </summary>
	ExtraItemADs Shop(int cash)
	{
		PlayerPrefs.SetInt("TotalDoller", cash);
		var shop = Mission().GetComponent<ExtraItemADs>();
		EngineLoop.Step();
		return shop;
	}

	static bool Shown(Component panel) => panel.gameObject.activeSelf;

	/// <summary>
	/// Right after a sale the label still shows the old amount while the counting sound plays.
	/// After 1.1 s of game time it shows the new amount, the Cash panel is visible, the sound has
	/// stopped and the saved cash matches the label. For example, one 400 purchase from 1000 reads
	/// "1000", then "600".
	/// </summary>
	void AssertPaidFrom(ExtraItemADs shop, string before, string after)
	{
		Assert.Equal(before, shop.TxtCash.text);
		Assert.True(shop.counting.isPlaying);
		EngineLoop.Run(1.1f);
		Assert.Equal(after, shop.TxtCash.text);
		Assert.True(Shown(shop.Cash));
		Assert.False(shop.counting.isPlaying);
		Assert.Equal(int.Parse(after), PlayerPrefs.GetInt("TotalDoller"));
	}

	[Fact]
	public void HealthCosts400AndHealsTheHudUnlessShortOfCashOrFull()
	{
		var shop = Shop(1000);
		// Damage leaves room to heal, and the purchase then restores health to 100 and fills the
		// HUD bar completely.
		player.ApplyDamage(70, null, false);
		shop.healthAnimate_in();
		Assert.True(Shown(shop.health));
		Assert.Equal(0f, Time.timeScale);

		shop.useButon_health();
		shop.healthAnimate_out();
		Assert.False(Shown(shop.health));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(100, PlayerPref.Health);
		var bar = gp.GPMain.powerbar.transform.Find("bar_simple");
		Assert.True(bar.gameObject.activeSelf);
		Assert.Equal(1f, bar.GetComponent<Image>().fillAmount);
		Assert.True(Shown(shop.healthEquiped));
		AssertPaidFrom(shop, "1000", "600");

		// Buying again at full health shows healthFull and charges nothing, so cash stays 600.
		shop.useButon_health();
		Assert.True(Shown(shop.healthFull));
		Assert.Equal(600, PlayerPrefs.GetInt("TotalDoller"));

		player.ApplyDamage(10, null, false);
		// 399 is one below the 400 price, so the purchase is refused: health stays 90 and only the
		// health variant of the lack-of-cash panel shows.
		PlayerPrefs.SetInt("TotalDoller", 399);
		shop.useButon_health();
		Assert.Equal(90, PlayerPref.Health);
		Assert.True(Shown(shop.Lackofcash));
		Assert.True(shop.LackoffCash_Health.activeSelf);
		Assert.False(shop.LackoffCash_Bullet.activeSelf);
		// Time keeps running for about a second after the panel appears. The next step then pauses
		// the game, so the panel has to be closed with lackofcash_out.
		EngineLoop.Run(0.98f);
		Assert.Equal(1f, Time.timeScale);
		EngineLoop.Step();
		Assert.Equal(0f, Time.timeScale);
		shop.lackofcash_out();
		Assert.False(Shown(shop.Lackofcash));
		Assert.Equal(399, PlayerPrefs.GetInt("TotalDoller"));

		// If the panel is closed before that delayed pause fires, time must still be running 1.1 s
		// later.
		shop.healthAnimate_in();
		shop.useButon_health();
		shop.lackofcash_out();
		EngineLoop.Run(1.1f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BulletsAddSixFor400FillFreeWhenNearFullAndNeedCash()
	{
		var shop = Shop(800);
		var gun = guns[PlayerPref.CurrentGunIndex];
		// The gun starts at 20 of 30 rounds. The first purchase adds 6 (26). The second would pass
		// 30, so it fills to 30 and shows MagazineFull, and the total charge stays one 400 (800 to
		// 400).
		gun.ammo = 20;
		gun.maxAmmo = 30;
		shop.BulletAnimate_in();
		Assert.True(Shown(shop.bullets));
		Assert.Equal(0f, Time.timeScale);

		shop.useButon_Bullet();
		Assert.Equal(26, gun.ammo);
		Assert.True(Shown(shop.AmmoEquiped));
		shop.useButon_Bullet();
		Assert.Equal(30, gun.ammo);
		Assert.True(Shown(shop.MagazineFull));
		shop.bulletAnimate_out();
		Assert.False(Shown(shop.bullets));
		Assert.Equal(1f, Time.timeScale);
		AssertPaidFrom(shop, "800", "400");

		// With an empty gun and 399 cash the purchase is refused, and only the bullet variant of
		// the lack-of-cash panel shows.
		gun.ammo = 0;
		PlayerPrefs.SetInt("TotalDoller", 399);
		shop.useButon_Bullet();
		Assert.Equal(0, gun.ammo);
		Assert.True(Shown(shop.Lackofcash));
		Assert.True(shop.LackoffCash_Bullet.activeSelf);
		Assert.False(shop.LackoffCash_Health.activeSelf);
		Assert.Equal(399, PlayerPrefs.GetInt("TotalDoller"));
	}

	[Fact]
	public void EachNoticeShowsWithItsSoundAndHidesThreeSecondsLater()
	{
		// All notices are fired together. Each must still show at 2.9 s and be hidden by 3.0 s,
		// and the swipe and headshot sounds play from the start.
		var shop = Shop(0);
		shop.armorPick_in();
		shop.ammoPick_in();
		shop.healthPick_in();
		shop.healthfull_in();
		shop.MagazineFull_in();
		shop.FreeGrenade_in();
		shop.MinesNearby_in();
		shop.ExtraTextShow_in();
		// The headshot notice is raised by the gameplay object's save call, not by a shop method.
		gp.SaveTotalHeadShoot("HeadShot");
		GAui[] notices = { shop.armorEquiped, shop.AmmoEquiped, shop.healthEquiped, shop.healthFull,
			shop.MagazineFull, shop.FreeGrenade, shop.TextMinesNearby, shop.TextExtraWarning, shop.HeadShoot };
		Assert.True(shop.AudioSwipe.isPlaying);
		Assert.True(shop.AudioHeadShoot.isPlaying);

		EngineLoop.Run(2.9f);
		Assert.All(notices, n => Assert.True(Shown(n)));
		EngineLoop.Run(0.1f);
		Assert.All(notices, n => Assert.False(Shown(n)));
	}

	[Fact]
	public void BothCarriedGunsAreFilledAndEachShownInItsOwnText()
	{
		var shop = Shop(0);
		// The carried guns sit in the gun list at their saved indices plus 2.
		WeaponBehavior primary = guns[PlayerPref.primarygun + 2], secondary = guns[PlayerPref.secondarygun + 2];
		primary.maxAmmo = 30;
		secondary.maxAmmo = 10;

		// Each gun is filled to its own maximum and written as ammo/max in its own label.
		shop.cjAddBullet();
		Assert.Equal(30, primary.ammo);
		Assert.Equal(10, secondary.ammo);
		Assert.Equal("30/30", shop.TxtAmoPrimary.text);
		Assert.Equal("10/10", shop.TxtAmo.text);

		// Emptying the guns and blanking the labels first shows that the ad reward refills and
		// rewrites them by itself, and also raises MagazineFull.
		primary.ammo = secondary.ammo = 0;
		shop.TxtAmoPrimary.text = shop.TxtAmo.text = "";
		shop.BulletAdsByVedioAds();
		Assert.Equal("30/30", shop.TxtAmoPrimary.text);
		Assert.Equal("10/10", shop.TxtAmo.text);
		Assert.True(Shown(shop.MagazineFull));
	}
}
