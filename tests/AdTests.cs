/*
 * Drives the game's reward videos and their popups through scenes built with the GameTest helpers,
 * with a fresh scene for each test. Most tests call ADManager._ADManager.shipin with a reward type
 * and then videoAdSuccessCb straight away, so the reward lands synchronously. They then check
 * saved PlayerPrefs totals, HUD texts, the reward icons under danyao and the DXUIManager gxhd
 * popup. EngineLoop.SdkCalls keeps the SDK requests in order and is compared whole, so an extra or
 * missing request fails a test.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdTests : GameTest
{
	/// <summary>
	/// Calling the success callback straight after the request makes the reward for this type pay
	/// out before the next assertion, without waiting for the SDK to report back.
	/// </summary>
	static void Video(string type)
	{
		ADManager._ADManager.shipin(type);
		ADManager._ADManager.videoAdSuccessCb();
	}

	/// <summary>
	/// Must run after DXUIManager is built, because Menu and Mission replace gxhdSprite with an
	/// empty array of 17. Giving each slot a distinct Sprite lets Popup tell slots apart by
	/// reference.
	/// </summary>
	static void Icons()
	{
		Sprite[] icons = DXUIManager._DXUIManager.gxhdSprite;
		for (int i = 0; i < icons.Length; i++)
			icons[i] = new Sprite();
	}

	/// <summary>
	/// For example, Popup(2, 12) needs gxhd to be shown with the sprite from slot 2 and the count
	/// text "x12".
	/// </summary>
	static void Popup(int kind, int count)
	{
		DXUIManager dx = DXUIManager._DXUIManager;
		Assert.True(dx.gxhd.activeSelf);
		Assert.Same(dx.gxhdSprite[kind], dx.gxhdIcon.sprite);
		Assert.Equal("x" + count, dx.gxhdNum.text);
	}

	/// <summary>
	/// The RewardText and icon children are added to danyao after Build, so they already exist by
	/// the first Step. Shows and the reward text check look them up by name.
	/// </summary>
	static UnityAdsExample Menu()
	{
		Build("ADManager", typeof(ADManager));
		Build("DXUIManager", typeof(DXUIManager)).GetComponent<DXUIManager>().gxhdSprite = new Sprite[17];
		Icons();
		var ads = Build("MM_manager", typeof(MM_manager), typeof(UnityAdsExample)).GetComponent<UnityAdsExample>();
		Child(ads.danyao, "RewardText", typeof(Text));
		foreach (string icon in new[] { "grenade", "armor", "medal", "cash" })
			Child(ads.danyao, icon);
		return ads;
	}

	/// <summary>
	/// Transform.Find also finds inactive children, and activeSelf ignores the parent, so this
	/// works even while danyao itself is hidden.
	/// </summary>
	static bool Shows(UnityAdsExample ads, string icon)
	{
		return ads.danyao.transform.Find(icon).gameObject.activeSelf;
	}

	[Fact]
	public void MenuVideosAskTheSdkAndTheCallbackPaysEachReward()
	{
		UnityAdsExample ads = Menu();
		var menu = ads.GetComponent<MM_manager>();
		ads.qiandao = Build("Qiandao", typeof(Qiandao)).GetComponent<Qiandao>();
		ads.baoxiang = Build("Baoxiang", typeof(Baoxiang)).GetComponent<Baoxiang>();
		var chest = (Animator)Add(ads.baoxiang.bxObj, typeof(Animator));
		// The starting totals of 2 and 1 let the grenade and armor videos below show a single
		// added unit, as 3 and 2.
		PlayerPrefs.SetInt("TotalGarnade", 2);
		PlayerPrefs.SetInt("TotalArmor", 1);
		EngineLoop.Step();

		Video("Medal");
		Assert.Equal(3, PlayerPrefs.GetInt("TotalMedal"));
		Assert.Equal("3", menu.TxtMedal.text);
		Assert.True(Shows(ads, "medal"));
		Assert.True(ads.RewardAds_panal.activeSelf);
		Assert.False(DXUIManager._DXUIManager.gxhd.activeSelf);
		Video("Cash");
		Assert.Equal("现金 + 12", ads.danyao.transform.Find("RewardText").GetComponent<Text>().text);
		Assert.False(Shows(ads, "medal"));
		Assert.True(Shows(ads, "cash"));
		Assert.Equal("12", menu.TxtCash.text);
		Popup(2, 12);
		Video("Grenade");
		Assert.Equal(3, PlayerPrefs.GetInt("TotalGarnade"));
		Assert.True(Shows(ads, "grenade"));
		Popup(0, 1);
		Video("Armor");
		Assert.Equal(2, PlayerPrefs.GetInt("TotalArmor"));
		Assert.True(Shows(ads, "armor"));
		Popup(1, 1);
		Video("gengduojinbi");
		Assert.Equal("27", menu.TxtCash.text);
		Popup(2, 15);
		Video("qianDaoShuangBei");
		// Cash adds up across the videos: 12 + 15 + 200 = 227 saved in TotalDoller.
		Assert.Equal(227, PlayerPrefs.GetInt("TotalDoller"));
		Popup(2, 200);
		Video("shiPinBaoXiang");
		Assert.True(chest.GetBool("open"));
		// There are seven entries, one for each Video call in the same order; entries repeat where
		// different reward types make the same request.
		Assert.Equal(new[] { "shipin 0", "shipin 12", "shipin 0", "shipin 0", "shipin 12", "shipin 9", "shipin 13" }, EngineLoop.SdkCalls);
	}

	[Fact]
	public void MissionVideosAllowThreeBulletsADayAndHealthEverySixMinutes()
	{
		Mission();
		EngineLoop.Step();

		// Four bullet requests are made but only three reach the SDK, and the second health
		// request comes too soon to be sent.
		for (int i = 0; i < 4; i++)
			ADManager._ADManager.shipin("Playmode_Bullet");
		ADManager._ADManager.shipin("Playmode_Health");
		ADManager._ADManager.shipin("Playmode_Health");
		// The last health time is stored as text in this format; moving it six minutes back lets
		// the third health request through.
		PlayerPrefs.SetString("Playmode_Health", DateTime.Now.AddMinutes(-6).ToString("yyyy-MM-dd HH:mm:ss"));
		ADManager._ADManager.shipin("Playmode_Health");

		Assert.Equal(new[] { "shipin 11", "shipin 11", "shipin 11", "shipin 10", "shipin 10" }, EngineLoop.SdkCalls);
	}

	[Fact]
	public void MissionVideosHealRefillAndGiveGrenadeArmorAndDoubleCash()
	{
		PlayerPrefs.SetInt("TotalArmor", 1);
		var shop = Mission().GetComponent<ExtraItemADs>();
		Icons();
		// Only guns 2 and 4 get a maxAmmo, so the bullet video's refill shows up as exactly those
		// values.
		guns[2].maxAmmo = 30;
		guns[4].maxAmmo = 10;
		EngineLoop.Step();

		player.ApplyDamage(60, null, false);
		shop.healthAnimate_in();
		Video("Playmode_Health");
		Assert.Equal(100, PlayerPref.Health);
		Assert.True(shop.healthEquiped.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Video("Playmode_Bullet");
		Assert.Equal(30, guns[2].ammo);
		Assert.Equal(10, guns[4].ammo);
		Assert.True(shop.MagazineFull.gameObject.activeSelf);
		Video("Playmode_Grenade");
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGarnade"));
		Assert.True(shop.FreeGrenade.gameObject.activeSelf);
		Popup(0, 1);
		Video("Playmode_Armor");
		Assert.Equal(1, PlayerPrefs.GetInt("TotalArmor"));
		Assert.False(PlayerPref.IsPickArmor);
		// Five kills set up the doubled payout checked below, which shows +44 on the result screen
		// while 22 is saved.
		PlayerPref.KillEnemy = 5;
		Video("Playmode_Double");
		Assert.Equal("+44", gp.GPGameCompleted.TxtCash.text);
		Assert.Equal(22, PlayerPrefs.GetInt("TotalDoller"));
	}

	[Fact]
	public void BattleRoyaleSuppliesCost400JinbiAndAreRefusedBelowIt()
	{
		var royale = Build("CJManager", typeof(CJManager)).GetComponent<CJManager>();
		royale.enabled = false;
		CJManager._cjManager = royale;
		// 1600 jinbi pays for exactly four supplies at 400 each: one Playmode_WuQi and three
		// Playmode_BuJi, leaving 0.
		royale.jinbi = 1600;
		var ads = Mission().GetComponent<UnityAdsExample>();
		Icons();
		foreach (WeaponBehavior gun in guns)
			gun.maxAmmo = 30;
		EngineLoop.Step();
		player.ApplyDamage(60, null, false);

		ads.ChiJiBuJi("Playmode_WuQi");
		// The weapon is picked at random within 2..5, and the other indices follow from it. For
		// example, primarygun 3 selects gun slot 5 and shows popup icon 6.
		Assert.InRange(PlayerPref.primarygun, 2, 5);
		Assert.Equal(PlayerPref.primarygun + 2, PlayerPref.CurrentGunIndex);
		Popup(PlayerPref.primarygun + 3, 1);
		for (int i = 0; i < 3; i++)
			ads.ChiJiBuJi("Playmode_BuJi");
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGarnade"));
		Assert.Equal("1", gp.GPMain.TxtGarnade.text);
		Assert.Equal(100, PlayerPref.Health);
		Assert.Equal(30, guns[PlayerPref.primarygun + 2].ammo);
		Assert.Equal(30, guns[4].ammo);
		Assert.Equal(0, royale.jinbi);
		ads.ChiJiBuJi("Playmode_WuQi");
		Assert.True(DXUIManager._DXUIManager.jinbiBuzu.activeSelf);
		// The popup is hidden again so that the next refusal must show it anew.
		DXUIManager._DXUIManager.jinbiBuzu.SetActive(false);
		ads.ChiJiBuJi("Playmode_BuJi");
		Assert.True(DXUIManager._DXUIManager.jinbiBuzu.activeSelf);
		// Supplies are paid in jinbi, so none of these calls reaches the SDK.
		Assert.Empty(EngineLoop.SdkCalls);
	}

	[Fact]
	public void BoxVideoRunsItsStoredCallbackOnce()
	{
		var ads = Build("ADManager", typeof(ADManager)).GetComponent<ADManager>();
		int runs = 0;
		// shiping stores the callback, and shipinCB runs it only the first time, so the second
		// call leaves runs at 1.
		ads.shiping(() => runs++);
		ads.shipinCB();
		ads.shipinCB();
		Assert.Equal(1, runs);
		Assert.Equal(new[] { "shiping" }, EngineLoop.SdkCalls);
	}

	[Fact]
	public void OffAndroidAdButtonsHideOppoButtonsShowAndNoAdPlays()
	{
		UnityAdsExample ads = Menu();
		// Both panels are shown before the first Step so that the assertions prove Start hides
		// them when not on Android.
		ads.xue.SetActive(true);
		ads.danyao.SetActive(true);
		var oppo = Build("OVBtn", typeof(OVBtn)).GetComponent<OVBtn>();
		EngineLoop.Step();

		Assert.False(ads.xue.activeSelf);
		Assert.False(ads.danyao.activeSelf);
		Assert.True(oppo.gameObject.activeSelf);
		oppo.onClick();
		ads.showunityrewardedAds();
		// Neither the SDK nor Advertisement records a call, so no ad played.
		Assert.Empty(EngineLoop.SdkCalls);
		Assert.Empty(Advertisement.Shown);
	}
}
