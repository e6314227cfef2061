/*
 * Drives the in-mission controller gp and its HUD through simulated time. Play sets the enemy
 * count before the mission is built, then sets up the extra-item goal and a camera effect. Tests
 * advance time with EngineLoop.Run and check the clock, the win and lose screens, and the stats
 * and cash saved to PlayerPrefs. Paired runs in one test call gp.Replay between them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>
	/// TotalEnemy is set before Mission() builds the HUD. The extra-item limit and pick count are
	/// both 1, and the extra-task flag decides whether the clock counts down.
	/// </summary>
	GameObject Play(int enemies, bool extraTask = false, params System.Type[] more)
	{
		PlayerPref.TotalEnemy = enemies;
		GameObject hud = Mission(more);
		gp.GPMissionInfo.IsExtraItemPick = extraTask;
		gp.GPMissionInfo.TotalExtraItemTime = 1;
		gp.GPMissionInfo.TotalExtraItemPick = 1;
		Camera.main.gameObject.AddComponent<ColorCorrectionCurves>();
		return hud;
	}

	/// <summary>
	/// The shared kill counter is raised before gp.KillEnemy, so the HUD and the win check see the
	/// new count, for example "1/2" after the first of two kills.
	/// </summary>
	void Kill()
	{
		PlayerPref.KillEnemy++;
		gp.KillEnemy();
	}

	[Fact]
	public void StartReadsTheSavesShowsTheKillsAndUsesOneArmor()
	{
		// At start the HUD shows cash, grenades and "0/TotalEnemy". It uses up one saved armor
		// (2→1), lights the armor glow and hides the xuelaing and danyao objects.
		PlayerPrefs.SetInt("TotalDoller", 500);
		PlayerPrefs.SetInt("TotalGarnade", 3);
		PlayerPrefs.SetInt("TotalArmor", 2);
		PlayerPref.TotalEnemy = 7;
		Mission();
		gp.xuelaing.SetActive(true);
		gp.danyao.SetActive(true);

		EngineLoop.Step();

		Assert.Equal("0/7", gp.GPMain.TxtKill.text);
		Assert.Equal("500", gp.GPMain.TxtCash.text);
		Assert.Equal("3", gp.GPMain.TxtGarnade.text);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalArmor"));
		Assert.True(gp.GPMain.GlowArmor.activeSelf);
		Assert.False(gp.xuelaing.activeSelf);
		Assert.False(gp.danyao.activeSelf);
	}

	[Fact]
	public void ClockCountsUpOrTheBombMinutesDownToTheLoseScreen()
	{
		Play(3);
		// Without an extra task the clock counts up and truncates to whole seconds: 59.6 s shows
		// "0:59" and 65.1 s shows "1:05".
		EngineLoop.Run(59.6f);
		Assert.Equal("0:59", gp.GPMain.TxtTime.text);
		EngineLoop.Run(5.5f);
		Assert.Equal("1:05", gp.GPMain.TxtTime.text);

		gp.Replay();
		// With an extra task the clock counts down from one minute. After 48.5 s, 11.5 s remain
		// and it shows "0:11".
		Play(3, true);
		EngineLoop.Run(48.5f);
		Assert.Equal("0:11", gp.GPMain.TxtTime.text);
		Assert.NotEqual(Color.red, gp.GPMain.TxtTime.color);
		// At 50.1 s elapsed (9.9 s left) the text has turned red.
		EngineLoop.Run(1.6f);
		Assert.Equal(Color.red, gp.GPMain.TxtTime.color);
		// At 60.6 s the player's hit points are 0, but the lose screen shows only half a second
		// later. It reads "0:00", and the saved cash ends at 12.
		EngineLoop.Run(10.5f);
		Assert.Equal(0f, player.hitPoints);
		Assert.False(gp.GPGameOver.GameOver.activeSelf);
		EngineLoop.Run(0.5f);
		Assert.True(gp.GPGameOver.GameOver.activeSelf);
		Assert.Equal("0:00", gp.GPMain.TxtTime.text);
		Assert.Equal(12, PlayerPrefs.GetInt("TotalDoller"));
	}

	[Fact]
	public void KillsSaveTheStatsAndTheLastWinsAfterTwoSecondsWithCashAndTheNextLevel()
	{
		// Mission 3 with 100 saved cash and two enemies.
		PlayerPref.MissionNo = 3;
		PlayerPrefs.SetInt("TotalDoller", 100);
		Play(2);
		EngineLoop.Step();
		Kill();
		Assert.Equal("1/2", gp.GPMain.TxtKill.text);
		Kill();
		// The second kill wins, but the completed screen waits about two seconds: it is hidden at
		// 1.9 s and shown at 2.1 s.
		EngineLoop.Run(1.9f);
		Assert.False(gp.GPGameCompleted.Gamecompleted.activeSelf);
		EngineLoop.Run(0.2f);

		Assert.True(gp.GPGameCompleted.Gamecompleted.activeSelf);
		// The win pays 16, so 100 becomes 116. It pauses time, unlocks mission + 1 = 4, and saves
		// the kill totals per mission, overall and for the weapon named Sniper.
		Assert.Equal("+16", gp.GPGameCompleted.TxtCash.text);
		Assert.Equal(116, PlayerPrefs.GetInt("TotalDoller"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(4, PlayerPrefs.GetInt("Total_unlock_levels"));
		Assert.Equal(2, PlayerPrefs.GetInt("Total Enemies Kill In Mission3"));
		Assert.Equal(2, PlayerPrefs.GetInt("Total Enemies Kills In All Missions"));
		Assert.Equal(2, PlayerPrefs.GetInt("Total Enemies Kills By Weapon Sniper"));
		Assert.False(LibaoManager._libaoManager.shouchonglibao.activeSelf);
	}

	[Fact]
	public void AnExtraTaskHoldsTheWinAndMission5sSecondWinPinsFiveAndOffersThePack()
	{
		// Mission 5 with one earlier saved win and an extra task.
		PlayerPref.MissionNo = 5;
		PlayerPrefs.SetInt("gameWinCount", 1);
		GameObject hud = Play(1, true);
		EngineLoop.Step();
		// Killing the only enemy does not win while the extra task is open: the target-task prompt
		// stays up and nothing is unlocked.
		Kill();
		EngineLoop.Run(3);
		Assert.True(hud.GetComponent<GP_animation>().TargetTask.gameObject.activeSelf);
		Assert.False(gp.GPGameCompleted.Gamecompleted.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Total_unlock_levels"));

		// Once the task is counted as achieved and the condition is rechecked, the next kill wins.
		PlayerPref.ExtraTask_achivement++;
		gp.CheckMissionCompleteCondition();
		Kill();
		EngineLoop.Run(2);
		Assert.True(gp.GPGameCompleted.Gamecompleted.activeSelf);
		Assert.Equal(16, PlayerPrefs.GetInt("TotalDoller"));
		// The unlock count is set to 5, not mission + 1, and the pack panel is offered. Closing it
		// restores the time scale to 1.
		Assert.Equal(5, PlayerPrefs.GetInt("Total_unlock_levels"));
		Assert.True(LibaoManager._libaoManager.shouchonglibao.activeSelf);
		LibaoManager._libaoManager.close();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void OnlyTheFirstAreaStartsAndEachClearedAreaOpensTheNextToTheLast()
	{
		// Target starts only the first area's enemies. Killing the one enemy there activates both
		// enemies of the second area, and the third kill of three wins.
		var target = Play(3, false, typeof(Target)).GetComponent<Target>();
		var enemies = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c") };
		target.GPTargetArea = new[] {
			new Target.GP_TargetArea { Enemyies = new[] { enemies[0] } },
			new Target.GP_TargetArea { Enemyies = new[] { enemies[1], enemies[2] } } };
		EngineLoop.Step();
		Assert.True(enemies[0].activeSelf);
		Assert.False(enemies[1].activeSelf || enemies[2].activeSelf);
		Kill();
		Assert.True(enemies[1].activeSelf && enemies[2].activeSelf);
		Kill();
		Kill();
		EngineLoop.Run(2);
		Assert.True(gp.GPGameCompleted.Gamecompleted.activeSelf);
	}

	[Fact]
	public void ALossPaysAndShowsItsHintAndTheSecondOffersThePackWhoseCloseRestoresTime()
	{
		// A loss through Timeover shows the lose screen after a second, hides the menu, shows the
		// hint and pauses time. One kill pays 14 here, where the kill-less run below pays 12.
		Play(3);
		EngineLoop.Step();
		Kill();
		gp.Timeover(Vector3.zero);
		EngineLoop.Run(1);
		Assert.True(gp.GPGameOver.GameOver.activeSelf);
		Assert.False(gp.GPMain.Menu.activeSelf);
		Assert.Equal("hint", gp.GPGameOver.Hint.text);
		Assert.Equal("+14", gp.GPGameOver.Cash.text);
		Assert.Equal(14, PlayerPrefs.GetInt("TotalDoller"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(LibaoManager._libaoManager.chaozhuanlibao.activeSelf);

		// The second loss in a row, after Replay, raises saved cash from 14 to 26 and offers the
		// pack, whose close restores time.
		gp.Replay();
		Play(3);
		EngineLoop.Step();
		gp.Timeover(Vector3.zero);
		EngineLoop.Run(1);
		Assert.Equal(26, PlayerPrefs.GetInt("TotalDoller"));
		Assert.True(LibaoManager._libaoManager.chaozhuanlibao.activeSelf);
		LibaoManager._libaoManager.close();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Level6CountsTheRestPaysHeadshotJinbiAndEndsWithTheResultNotTheLoseScreen()
	{
		// With a CJManager present, the kill text counts down the remaining enemies out of 100
		// instead of kills out of TotalEnemy.
		var cj = new GameObject("CJManager").AddComponent<CJManager>();
		cj.creatPointParent = Child(cj.gameObject, "points").transform;
		Child(cj.creatPointParent.gameObject, "point");
		cj.npcPrefab = new[] { Build("npc", typeof(AI)) };
		Play(3);
		Wire(Add(gp.cjjs, typeof(CJJS)), gp.cjjs);
		EngineLoop.Step();
		Assert.Equal("99/100", gp.GPMain.TxtKill.text);
		cj.npcDead();
		Kill();
		Assert.Equal("98/100", gp.GPMain.TxtKill.text);
		// A headshot adds 200 to the manager's jinbi and raises the saved headshot total.
		gp.SaveTotalHeadShoot("HeadShot");
		Assert.Equal(200, cj.jinbi);
		Assert.Equal(1, PlayerPrefs.GetInt("Total HeadShot"));

		// When the time runs out, the cjjs result panel is shown instead of the lose screen, and
		// cash is saved as 10.
		gp.Timeover(Vector3.zero);
		EngineLoop.Run(1);
		Assert.True(gp.cjjs.activeSelf);
		Assert.False(gp.GPGameOver.GameOver.activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("TotalDoller"));
	}

	[Fact]
	public void PauseAsksAnInterstitialAndResumeUnpausesOrRestartsTheMusicBySetting()
	{
		// Pause records chaping 7, shows the hint, stops the music, mutes the listener and sets
		// the time scale to 0.
		Play(3);
		Child(gp.GPGamePause.Pause, "Panel");
		EngineLoop.Step();
		AudioSource music = gp.GPGamePause.music;
		music.Play();
		gp.Pause();
		Assert.Contains("chaping 7", EngineLoop.SdkCalls);
		Assert.Equal("hint", gp.GPGamePause.hint.text);
		Assert.False(music.isPlaying);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0f, Time.timeScale);
		// Resume restarts music that Pause stopped, restores time and clears the pause flag.
		gp.Resume();
		Assert.True(music.isPlaying);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PlayerPref.IsGamePause);

		// setting and unsetting only toggle the time scale. Music that was already stopped
		// restarts on Resume only once the music pref is 1.
		music.Stop();
		gp.setting();
		Assert.Equal(0f, Time.timeScale);
		gp.unsetting();
		Assert.Equal(1f, Time.timeScale);
		gp.Resume();
		Assert.False(music.isPlaying);
		PlayerPrefs.SetInt("music", 1);
		gp.Resume();
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void ScopeHidesTheControlsAndPutsTheGunOnLayer22ThenBackOn8()
	{
		Play(3);
		EngineLoop.Step();
		GameObject gun = guns[2].gameObject;
		GameObject part = Child(gun, "part");
		part.SetActive(false);
		// Zooming sets the field of view to 25 and hides the controls and the crosshair at once.
		gp.Zoom_in1();
		Assert.Equal(25, PlayerPref.Fov);
		Assert.False(gp.GPZoom.MainMenu.activeSelf || gp.GPMain.crossHair1.activeSelf);
		// The gun's layer changes only after 0.2–0.26 s. The change reaches inactive children too,
		// such as the hidden "part".
		EngineLoop.Run(0.2f);
		Assert.NotEqual(22, gun.layer);
		EngineLoop.Run(0.06f);
		Assert.Equal(22, part.layer);
		Assert.True(gp.GPZoom.Zoomimage.activeSelf);

		// Zooming out and stepping once puts the gun back on layer 8, hides the scope image, shows
		// the controls and resets the weapon camera to 90°.
		gp.Zoom_out();
		EngineLoop.Step();
		Assert.Equal(8, gun.layer);
		Assert.False(gp.GPZoom.Zoomimage.activeSelf);
		Assert.True(gp.GPZoom.MainMenu.activeSelf && gp.GPZoom.MoveInput.activeSelf);
		Assert.Equal(90f, gp.GPZoom.WeaponCamera.fieldOfView);
	}

	[Fact]
	public void GrenadesStopAtZeroAndTheArmorRingDrainsThenClearsTheGlow()
	{
		PlayerPrefs.SetInt("TotalGarnade", 1);
		PlayerPrefs.SetInt("TotalArmor", 1);
		Play(3);
		EngineLoop.Step();
		// The second throw with no grenades left leaves the count at 0 rather than going negative.
		gp.usegarnade();
		gp.usegarnade();
		Assert.Equal(0, PlayerPrefs.GetInt("TotalGarnade"));
		Assert.Equal("0", gp.GPMain.TxtGarnade.text);

		// The armor ring drains linearly over 15 s (0.5 at 7.5 s). The glow stays on until the
		// ring is empty.
		gp.StartArmor();
		EngineLoop.Run(7.5f);
		Assert.Equal(0.5f, gp.GPMain.ImgArmor.fillAmount, 2);
		Assert.True(gp.GPMain.GlowArmor.activeSelf);
		EngineLoop.Run(7.5f);
		Assert.Equal(0f, gp.GPMain.ImgArmor.fillAmount);
		Assert.False(gp.GPMain.GlowArmor.activeSelf);
	}

	[Fact]
	public void HudShowsTheHealthBarAmmoCrosshairAndCash()
	{
		Play(3);
		EngineLoop.Step();
		Transform bar = gp.GPMain.powerbar.transform;
		// 61 damage leaves a 0.39 fill and switches to the glowing bar. Healing 1 point switches
		// back to the plain bar.
		player.ApplyDamage(61, null, false);
		Assert.True(bar.Find("bar_glow").gameObject.activeSelf);
		Assert.False(bar.Find("bar_simple").gameObject.activeSelf);
		Assert.Equal(0.39f, bar.Find("bar_glow").GetComponent<Image>().fillAmount, 3);
		player.HealPlayer(1);
		Assert.True(bar.Find("bar_simple").gameObject.activeSelf);
		Assert.False(bar.Find("bar_glow").gameObject.activeSelf);

		// Amo takes the total first and the bullets left second but shows them as "left/total".
		gp.Amo(30, 5);
		Assert.Equal("5/30", gp.GPMain.TxtBulletLeft.text);
		guns[4].bulletsLeft = 3;
		guns[4].ammo = 9;
		guns[2].ammo = 4;
		// Ammo shows guns[4] as the secondary and guns[2] as the primary, whose bullets left read
		// 0.
		gp.Ammo();
		Assert.Equal("3/9", gp.GPMain.TxtAmmo.text);
		Assert.Equal("0/4", gp.GPMain.TxtAmmoPrimary.text);

		Image cross = gp.GPMain.crossHair1.GetComponent<Image>();
		gp.CrossHairShow();
		gp.CrossHairColer_red();
		Assert.True(cross.gameObject.activeSelf);
		Assert.Equal(Color.red, cross.color);
		gp.CrossHairColer_white();
		gp.CrossHairHide();
		Assert.Equal(Color.white, cross.color);
		Assert.False(cross.gameObject.activeSelf);

		// Reset refreshes the cash text from TotalDoller.
		PlayerPref.TotalDoller = 40;
		gp.Reset();
		Assert.Equal("40", gp.GPMain.TxtCash.text);
	}

	[Fact]
	public void NextMissionLoadsTheNextFromTheTableAndKeepsHigherUnlocks()
	{
		// The saved unlock count of 4 is higher than the next mission, so it is kept.
		PlayerPrefs.SetInt("Total_unlock_levels", 4);
		Play(3);
		var info = Build("AllMissionInfo", typeof(AllMissionInfo)).GetComponent<AllMissionInfo>();
		info.MissionName = new[] { "one", "two" };
		info.MissionTask = new[] { "task1", "task2" };
		info.TotalKillInMission = new[] { 3, 8 };
		EngineLoop.Step();
		// NextMission moves to mission 2, reads index 1 of the mission table and loads level 2.
		gp.NextMission();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, PlayerPref.MissionNo);
		Assert.Equal("two", PlayerPref.MissionName);
		Assert.Equal("task2", PlayerPref.MissionTask);
		Assert.Equal(8, PlayerPref.TotalEnemy);
		Assert.Equal(4, PlayerPrefs.GetInt("Total_unlock_levels"));
	}

	[Fact]
	public void LeavingSavesEachRunsTimeOnceAndOpensTheStoreOrTheShop()
	{
		// RateUs sets IsRate to 1. Home destroys the controller and saves the 10 seconds played.
		Play(1);
		EngineLoop.Run(10);
		gp.RateUs("");
		Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, EngineLoop.OpenedURL);
		Assert.Equal(1, PlayerPrefs.GetInt("IsRate"));
		gp.Home();
		Assert.True(gp == null);
		Assert.Equal(10f, PlayerPrefs.GetFloat("Total Time Played"), 1);

		Play(1);
		EngineLoop.Step();
		Kill();
		// The win pauses time about two seconds after the kill, so this run adds only 2 s of the 3
		// run, making 12. GoShop sets the weapon-shop flag and restores the time scale.
		EngineLoop.Run(3);
		gp.GoShop();
		Assert.True(PlayerPref.isGoWeaponShop);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(12f, PlayerPrefs.GetFloat("Total Time Played"), 1);
	}

	[Fact]
	public void GuideShowsItsPageAdvancesWhenAskedAndHidesFromThree()
	{
		Play(3);
		var pages = new[] { Child(gp.guide, "0"), Child(gp.guide, "1"), Child(gp.guide, "2") };
		EngineLoop.Step();
		// The first call shows the guide on page 0 and records chaping 2.
		gp.Guide();
		Assert.True(gp.guide.activeSelf && pages[0].activeSelf);
		Assert.False(pages[1].activeSelf || pages[2].activeSelf);
		Assert.Contains("chaping 2", EngineLoop.SdkCalls);
		// Guide(true) advances the page that the next Guide() shows.
		gp.Guide(true);
		gp.Guide();
		Assert.True(pages[1].activeSelf);
		Assert.False(pages[0].activeSelf);
		// From page 3 onward, Guide() hides the guide entirely.
		gp.Guide(true);
		gp.Guide(true);
		gp.Guide();
		Assert.False(gp.guide.activeSelf);
	}
}
