/*
 * Tests the reward and purchase flows: the character shop, chest, quests, sign-in, gift packs and
 * pending ad rewards. SDK results are simulated by calling the ADManager or ADManager2 callbacks
 * directly after the request shows up in EngineLoop.SdkCalls. Payouts are checked in PlayerPrefs
 * and in the DXUIManager gift popup. Random.InitState fixes which chest reward is drawn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
	/// <summary>
	/// Path under the ADManager object where the seven-day pack's day, gold, buy and claim objects
	/// live.
	/// </summary>
	const string Bg = "Panel/libao/bg/";

	/// <summary>
	/// Walks the slash-separated path, reusing existing children and creating missing ones. It adds
	/// the optional component to the last object only.
	/// </summary>
	static GameObject At(GameObject root, string path, Type part = null)
	{
		GameObject go = root;
		foreach (string name in path.Split('/'))
			go = go.transform.Find(name)?.gameObject ?? Child(go, name);
		if (part != null)
			Add(go, part);
		return go;
	}

	static bool Shown(GameObject root, string path)
	{
		// Transform.Find returns null for a missing path, so a wrong path fails with an exception
		// rather than reporting false.
		return root.transform.Find(path).gameObject.activeSelf;
	}

	/// <summary>
	/// Seventeen distinct sprites let AssertGift tell the reward kind apart by reference.
	/// </summary>
	static DXUIManager Popups()
	{
		var ui = Build("DXUIManager", typeof(DXUIManager)).GetComponent<DXUIManager>();
		ui.gxhdSprite = new Sprite[17];
		for (int i = 0; i < 17; i++)
			ui.gxhdSprite[i] = new Sprite();
		return ui;
	}

	static void AssertGift(DXUIManager ui, int kind, string count)
	{
		Assert.True(ui.gxhd.activeSelf);
		Assert.Same(ui.gxhdSprite[kind], ui.gxhdIcon.sprite);
		Assert.Equal(count, ui.gxhdNum.text);
	}

	static int Saved(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	[Fact]
	public void CharacterShopSelectsBuysWithSavedCashAndUsesOne()
	{
		// Card keys take the form "cardProperty" + index + "0". As the assertions show, "0" marks
		// an owned card and "1" marks the card in use.
		PlayerPrefs.SetString("cardProperty20", "0");
		PlayerPref.TotalDoller = 3500;
		Build("ADManager", typeof(ADManager));
		GameObject go = Build("jueseShop", typeof(jueseShop));
		var shop = go.GetComponent<jueseShop>();
		for (int i = 0; i < 8; i++)
		{
			foreach (string part in new[] { "select", "use", "using" })
				At(go, "center/right/card" + i + "/" + part);
			At(go, "center/right/card" + i + "/price/jinbi/text_doller", typeof(Text));
			Child(shop.aLRuns, "npc" + (i + 1));
		}
		GameObject left = At(go, "center/left/leftbuy");
		At(left, "jinbi/text_doller", typeof(Text));
		const string card = "center/right/card";

		// At start card 0 is in use, cards 1 and 2 can be used, and card 3 shows its price of
		// 4000.
		EngineLoop.Step();
		Assert.True(shop.myGAui.gameObject.activeSelf);
		Assert.True(Shown(go, card + "0/using") && Shown(go, card + "1/use") && Shown(go, card + "2/use") && Shown(go, card + "3/price"));
		Assert.Equal("4000", go.transform.Find(card + "3/price/jinbi/text_doller").GetComponent<Text>().text);

		// Selecting card 3 moves the select mark and the shown npc to it and opens the left buy
		// panel with its price.
		shop.clickJueSe(3);
		Assert.True(Shown(go, card + "3/select") && Shown(shop.aLRuns, "npc4") && left.activeSelf);
		Assert.False(Shown(go, card + "0/select") || Shown(shop.aLRuns, "npc1"));
		Assert.Equal("4000", left.transform.Find("jinbi/text_doller").GetComponent<Text>().text);
		// 3500 cannot cover 4000, so nothing changes.
		shop.clickLeftBuy();
		Assert.Equal(3500, PlayerPref.TotalDoller);
		Assert.True(Shown(go, card + "3/price"));

		// With 5000, buying leaves 1000 saved, marks card 3 as owned and closes the buy panel.
		PlayerPref.TotalDoller = 5000;
		shop.clickLeftBuy();
		Assert.Equal(1000, Saved("TotalDoller"));
		Assert.Equal("0", PlayerPrefs.GetString("cardProperty30"));
		Assert.True(Shown(go, card + "3/use"));
		Assert.False(left.activeSelf);

		// Using card 3 marks it "1" and sets card 0 back to "0"; the step refreshes the cash text.
		shop.clickUse(3);
		EngineLoop.Step();
		Assert.True(Shown(go, card + "3/using") && Shown(go, card + "0/use"));
		Assert.Equal("1", PlayerPrefs.GetString("cardProperty30"));
		Assert.Equal("0", PlayerPrefs.GetString("cardProperty00"));
		Assert.Equal("1000", shop.textCash.text);

		// enter hides the given menu and records chaping 6; clickBack shows the menu again and
		// hides the shop and its npc.
		var menu = Build("menu", typeof(GAui)).GetComponent<GAui>();
		shop.enter(menu);
		Assert.False(menu.gameObject.activeSelf);
		Assert.Contains("chaping 6", EngineLoop.SdkCalls);
		shop.clickBack();
		Assert.True(menu.gameObject.activeSelf);
		Assert.False(shop.myGAui.gameObject.activeSelf || Shown(shop.aLRuns, "npc4"));
	}

	[Fact]
	public void ChestOpensForCashOrVideoWithASeededReward()
	{
		Build("ADManager", typeof(ADManager));
		DXUIManager ui = Popups();
		var chest = Build("Baoxiang", typeof(Baoxiang)).GetComponent<Baoxiang>();
		var lid = chest.bxObj.AddComponent<Animator>();
		Build("MM_manager", typeof(UnityAdsExample)).GetComponent<UnityAdsExample>().baoxiang = chest;
		PlayerPrefs.SetInt("TotalDoller", 600);
		EngineLoop.Step();
		// Before open is called, jinbiCB spends nothing.
		chest.jinbiCB();
		Assert.Equal(600, Saved("TotalDoller"));

		EngineLoop.Run(0.5f);
		chest.open();
		Assert.True(chest.bxObj.activeSelf && lid.GetCurrentAnimatorStateInfo(0).IsName("chuxian"));
		// With seed 7, paying costs 500 (600→100) and sets the lid's open flag. After 1.8 s card 7
		// is granted and gift 16 shows "x1".
		UnityEngine.Random.InitState(7);
		chest.jinbiCB();
		Assert.Equal(100, Saved("TotalDoller"));
		Assert.True(lid.GetBool("open"));
		EngineLoop.Run(1.8f);
		Assert.Equal("0", PlayerPrefs.GetString("cardProperty70"));
		AssertGift(ui, 16, "x1");

		// A second later the lid has closed. With only 100 saved, jinbiCB shows the
		// not-enough-coins popup and keeps the cash.
		EngineLoop.Run(1f);
		Assert.False(lid.GetBool("open"));
		chest.jinbiCB();
		Assert.True(ui.jinbiBuzu.activeSelf);
		Assert.Equal(100, Saved("TotalDoller"));

		// The video path records shipin 13. With seed 4 its success grants 2 grenades, shown as
		// gift 0 "x2".
		chest.shipin();
		Assert.Equal("shipin 13", EngineLoop.SdkCalls[^1]);
		UnityEngine.Random.InitState(4);
		ADManager._ADManager.videoAdSuccessCb();
		EngineLoop.Run(1.8f);
		Assert.Equal(2, Saved("TotalGarnade"));
		AssertGift(ui, 0, "x2");
	}

	[Fact]
	public void QuestsShowSortedProgressAndPayTheirMedalsOnClaim()
	{
		PlayerPrefs.SetInt("Total Enemies Kills In All Missions", 20);
		PlayerPrefs.SetInt("Total HeadShot", 2);
		PlayerPrefs.SetInt("Total Enemies Kills By Weapon FNP", 5);
		PlayerPrefs.SetInt("TotalMedal", 7);
		GameObject go = Build("Quest", typeof(Quest));
		var quest = go.GetComponent<Quest>();
		quest.Target = new int[100];
		quest.medal = new int[100];
		quest.Target[0] = 10;
		quest.Target[3] = 4;
		quest.medal[0] = 5;
		quest.medal[3] = 2;
		// For quests 57–97 the target is i/10, five FNP kills give 500/target percent, for example
		// 100 for quest 57.
		int[] fnp = { 57, 67, 77, 87, 97 };
		foreach (int i in fnp)
			quest.Target[i] = i / 10;
		var rows = new GameObject[4];
		for (int r = 0; r < 4; r++)
		{
			rows[r] = Child(go, "quest1 (" + (r + 1) + ")");
			foreach (string part in new[] { "slider_percentage", "Claim/No", "Claim/Price" })
				At(rows[r], part, typeof(Slider));
			foreach (string part in new[] { "Txt_percent", "Text_medal", "Task", "Completed", "GOOD" })
				At(rows[r], part, part.StartsWith("T") ? typeof(Text) : null);
		}

		// The total shows "01" because only one quest is claimable. Rows are sorted, so row 0
		// shows quest 0 at 100% (20 of 10) with a medal shown as +50, and row 1 shows 50%.
		EngineLoop.Step();
		Assert.Equal("01", quest.TextTotalQuest.text);
		foreach (int i in fnp)
		{
			Assert.Equal(500 / (i / 10), Saved("Temp_percentage =" + i));
			Assert.Contains("[" + i / 10 + "]", quest.QuestTask[i]);
		}

		Func<int, string, string> text = (r, part) => rows[r].transform.Find(part).GetComponent<Text>().text;
		Assert.Equal("100%", text(0, "Txt_percent"));
		Assert.Equal("击败 10个 敌人", text(0, "Task"));
		Assert.Equal("+50", text(0, "Text_medal"));
		Assert.Equal("50%", text(1, "Txt_percent"));
		Assert.True(Shown(rows[0], "Claim"));
		Assert.False(Shown(rows[1], "Claim"));

		// Claiming adds 50 to 7 medals, makes 57, saves TaskCompleted0 and re-sorts. The completed
		// quest drops to row 3, which shows Completed and GOOD without the claim or medal.
		quest.claimQuest(rows[0].transform.Find("Claim").gameObject);
		Assert.Equal(57, Saved("TotalMedal"));
		Assert.Equal(57, PlayerPref.TotalMedal);
		Assert.Equal(1, Saved("TaskCompleted0"));
		Assert.Equal("00", quest.TextTotalQuest.text);
		Assert.Equal("50%", text(0, "Txt_percent"));
		Assert.Equal("100%", text(3, "Txt_percent"));
		Assert.True(Shown(rows[3], "Completed") && Shown(rows[3], "GOOD"));
		Assert.False(Shown(rows[3], "Claim") || Shown(rows[3], "Text_medal"));
	}

	[Fact]
	public void SignInPaysOnceADayAndDoubleAfterTheVideo()
	{
		Build("ADManager", typeof(ADManager));
		DXUIManager ui = Popups();
		var sign = Build("Qiandao", typeof(Qiandao)).GetComponent<Qiandao>();
		Build("MM_manager", typeof(UnityAdsExample)).GetComponent<UnityAdsExample>().qiandao = sign;
		PlayerPrefs.SetInt("TotalDoller", 50);

		// The first claim of the day pays 100 (gift 2 "x100"). A second claim the same day pays
		// nothing, so the total stays 150.
		sign.lingquCB(1);
		AssertGift(ui, 2, "x100");
		sign.lingquCB(1);
		Assert.Equal(150, Saved("TotalDoller"));

		// The saved day is moved into the past so the double-reward video can pay: it records
		// shipin 9, and its success pays 400.
		PlayerPrefs.SetString("qiandaoDay", "2000-01-01");
		ADManager._ADManager.shipin("qianDaoShuangBei");
		Assert.Equal("shipin 9", EngineLoop.SdkCalls[^1]);
		ADManager._ADManager.videoAdSuccessCb();
		Assert.Equal(550, Saved("TotalDoller"));
		AssertGift(ui, 2, "x400");
	}

	[Fact]
	public void GiftPacksOpenAskTheSdkAndDeliverOnlyWhenPaid()
	{
		Build("ADManager", typeof(ADManager));
		Build("ADManager2", typeof(ADManager2));
		DXUIManager ui = Popups();
		var packs = Build("LibaoManager", typeof(LibaoManager)).GetComponent<LibaoManager>();
		var button = Build("Canvas", typeof(CanvasButton)).GetComponent<CanvasButton>();
		// Each CanvasButton call opens its matching pack panel.
		button.jiaJinbi();
		button.libaoLayer();
		button.xinshoulibao();
		button.juedilibao();
		button.jueselibao();
		button.similibao();
		button.shouchonglibao();
		Assert.All(new[] { packs.shop, packs.libaoLayer, packs.xinshoulibao, packs.juedilibao, packs.jueselibao, packs.similibao, packs.shouchonglibao },
			panel => Assert.True(panel.activeSelf));

		bool closed = false, bought = false;
		packs.show_chaozhuanlibao(() => closed = true, () => bought = true);
		// Buying records "bill 4" and grants nothing until the billing callback arrives.
		packs.buy(4);
		Assert.Equal("bill 4", EngineLoop.SdkCalls[^1]);
		Assert.False(bought || PlayerPrefs.HasKey("TotalDoller") || ui.goumaichenggong.activeSelf);
		// The callback grants 2888 cash, 3 grenades and 2 armor, shows the success popup and runs
		// the bought callback. close runs the close callback and hides the panel.
		ADManager._ADManager.billAndroidCB();
		Assert.True(bought && ui.goumaichenggong.activeSelf);
		Assert.Equal(new[] { 2888, 3, 2 }, new[] { Saved("TotalDoller"), Saved("TotalGarnade"), Saved("TotalArmor") });
		packs.close();
		Assert.True(closed);
		Assert.False(packs.chaozhuanlibao.activeSelf);

		// budan pays 5000 through ADManager and 5100 through ADManager2. Code 10 adds 3000 and
		// grants card 6, and the saved total sums all four amounts.
		ADManager._ADManager.budan("2");
		AssertGift(ui, 2, "x5000");
		ADManager2._ADManager2.budan("2");
		AssertGift(ui, 2, "x5100");
		ADManager2._ADManager2.budan("10");
		Assert.Equal(2888 + 5000 + 5100 + 3000, Saved("TotalDoller"));
		Assert.Equal("0", PlayerPrefs.GetString("cardProperty60"));
	}

	[Fact]
	public void SevenDayPackIsBoughtThenClaimedDayByDay()
	{
		GameObject sdk = Build("ADManager", typeof(ADManager));
		Popups();
		var packs = Build("LibaoManager", typeof(LibaoManager)).GetComponent<LibaoManager>();
		for (int i = 0; i < 7; i++)
		{
			At(sdk, Bg + "day/day" + i);
			At(sdk, Bg + "gold/gold" + i);
		}
		GameObject buy = At(sdk, Bg + "mai"), claim = At(sdk, Bg + "ling");

		// Paying for pack 6 grants no cash. It hides the buy button and shows the claim button
		// with day 0 and gold 0.
		packs.show_libaoLayer();
		packs.buy(6);
		ADManager._ADManager.billAndroidCB();
		Assert.False(buy.activeSelf || PlayerPrefs.HasKey("TotalDoller"));
		Assert.True(claim.activeSelf && Shown(sdk, Bg + "day/day0") && Shown(sdk, Bg + "gold/gold0"));

		// The first claim pays 1000, hides the claim button and moves the day marker to day 1.
		ADManager._ADManager.budan("6");
		Assert.Equal(1000, Saved("TotalDoller"));
		Assert.False(claim.activeSelf || Shown(sdk, Bg + "day/day0"));
		Assert.True(Shown(sdk, Bg + "day/day1"));

		// Claims are keyed by the current date. Deleting today's key allows a second claim, which
		// adds 200 and shows gold 2.
		PlayerPrefs.DeleteKey("libao" + DateTime.Now.ToString("yyyy-MM-dd"));
		ADManager._ADManager.budan("6");
		Assert.Equal(1200, Saved("TotalDoller"));
		Assert.True(Shown(sdk, Bg + "gold/gold2"));
	}

	[Fact]
	public void PendingAdRewardsAreCreditedOnceAndZeroedAtStart()
	{
		// Start zeroes the pending RewardCash and RewardMedal, discarding 99 and 9.
		var iap = Build("IAP", typeof(BuyProdectIAP)).GetComponent<BuyProdectIAP>();
		PlayerPrefs.SetInt("RewardCash", 99);
		PlayerPrefs.SetInt("RewardMedal", 9);
		EngineLoop.Step();
		Assert.Equal(0, Saved("RewardCash") + Saved("RewardMedal"));

		PlayerPrefs.SetInt("TotalDoller", 1000);
		PlayerPrefs.SetInt("RewardCash", 210);
		PlayerPrefs.SetInt("RewardMedal", 45);
		// Each pending reward is credited once and then cleared, so the repeated calls add
		// nothing: 1000 + 210 = 1210 and 45 medals.
		iap.CashADs();
		iap.CashADs();
		iap.MedalAdds();
		iap.MedalAdds();
		Assert.Equal(1210, Saved("TotalDoller"));
		Assert.Equal("1210", iap.TxtDoller.text);
		Assert.Equal(45, Saved("TotalMedal"));
		Assert.Equal("45", iap.TxtMedal.text);
	}
}
