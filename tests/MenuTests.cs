/*
 * Runs the main-menu components inside a simulated engine loop. Helpers build scene objects, press
 * keys and step frames. Each test then checks which panels are shown, what PlayerPrefs and the
 * static PlayerPref fields hold, and which SDK calls EngineLoop recorded. State kept in statics
 * and PlayerPrefs outlives a single built object, so the builders reset the static fields they
 * depend on before their first step.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Builds an ADManager object, then one object carrying both MM_Animation and MM_manager, and
	/// returns the animation component whose methods switch between panels.
	/// </summary>
	static MM_Animation Menu()
	{
		Build("ADManager", typeof(ADManager));
		return Build("MM_manager", typeof(MM_Animation), typeof(MM_manager)).GetComponent<MM_Animation>();
	}

	/// <summary>
	/// Presses Escape and then steps one frame, so the key press is seen by the update that runs
	/// during that step.
	/// </summary>
	static void Escape()
	{
		EngineLoop.PressKey(KeyCode.Escape);
		EngineLoop.Step();
	}

	static bool Shown(Component panel) => panel.gameObject.activeSelf;

	[Fact]
	public void EscapeLeavesEachPanelAndQuitsFromTheMenu()
	{
		MM_Animation menu = Menu();
		// The first step runs the new components' start logic before any panel is opened.
		EngineLoop.Step();
		PlayerPref.TotalDoller = 900;
		// Each entry pairs an opening call with its panel and with whether Fire should be shown
		// after Escape returns to the main menu. Only the level-selection and shop exits are
		// expected to leave Fire hidden.
		var panels = new (Action open, GAui panel, bool fire)[] {
			(menu.MenuToLevelSelection, menu.LevelSelection, false), (menu.MenuToShop, menu.Shop, false),
			(menu.MenuToScore, menu.Score, true), (menu.MenuToStore, menu.Store, true),
			(menu.MenuToQuest, menu.Quest, true), (menu.MenuToSetting, menu.Setting, true) };
		foreach (var (open, panel, fire) in panels)
		{
			// Fire is hidden before each round, so the final assertion shows whether Escape itself
			// turned it back on.
			menu.Fire.SetActive(false);
			open();
			Assert.True(Shown(panel));
			Escape();
			Assert.False(Shown(panel));
			Assert.True(Shown(menu.MainMenu));
			Assert.Equal(fire, menu.Fire.activeSelf);
		}
		// The cash text shows the TotalDoller value that was set before the loop.
		Assert.Equal("900", menu.GetComponent<MM_manager>().TxtCash.text);
		// Escape does not leave the Qiandao panel; it stays shown until QiandaoToMenu is called.
		menu.MenuToQiandao();
		Escape();
		Assert.True(Shown(menu.Qiandao));
		menu.QiandaoToMenu();
		Escape();
		// The list must match exactly: four numbered chaping calls from the panel exits and "quit"
		// from the final Escape on the main menu. Exits that record nothing add no entry.
		Assert.Equal(new[] { "chaping 1", "chaping 3", "chaping 5", "chaping 8", "quit" }, EngineLoop.SdkCalls);
	}

	[Fact]
	public void GoWeaponShopOpensTheShopOnceAndItsStoreLeadsBackToTheMenu()
	{
		// The flag is set before the menu is built, so the menu's start opens the shop directly
		// and hides the main menu by the first step.
		PlayerPref.isGoWeaponShop = true;
		MM_Animation menu = Menu();
		Assert.True(Shown(menu.Shop));
		EngineLoop.Step();
		Assert.False(Shown(menu.MainMenu));
		menu.ShopToStore();
		Assert.True(Shown(menu.Store));
		Escape();
		Assert.False(Shown(menu.Store));
		Assert.True(Shown(menu.MainMenu));
		// Escape from a store opened through the shop returns to the main menu instead of
		// quitting.
		Assert.DoesNotContain("quit", EngineLoop.SdkCalls);
		// A second menu built after the first does not open the shop, so the flag acts for one
		// opening only.
		Assert.False(Shown(Menu().Shop));
	}

	/// <summary>
	/// Gives every toggle a Background image, which serves as its off mark. Adds a Sounds parent
	/// with two AudioSources at volume 0.5, then steps once so start logic loads the saved settings
	/// and applies them.
	/// </summary>
	static MM_Setting Setting()
	{
		var setting = Build("Setting", typeof(MM_Setting)).GetComponent<MM_Setting>();
		foreach (Toggle toggle in new[] { setting.sound, setting.music, setting.quality, setting.auto_shoot })
			Child(toggle.gameObject, "Background", typeof(Image));
		setting.OBSound = Child(setting.gameObject, "Sounds").transform;
		foreach (string name in new[] { "Shot", "Fire" })
			Child(setting.OBSound.gameObject, name, typeof(AudioSource)).GetComponent<AudioSource>().volume = 0.5f;
		EngineLoop.Step();
		return setting;
	}

	static float[] Volumes(MM_Setting setting) =>
		setting.OBSound.GetComponentsInChildren<AudioSource>().Select(a => a.volume).ToArray();

	/// <summary>
	/// Reports whether the toggle's Background image is enabled; the tests expect it enabled when
	/// the toggle is off.
	/// </summary>
	static bool OffMark(Toggle toggle) => toggle.transform.Find("Background").GetComponent<Image>().enabled;

	/// <summary>
	/// Joins the four saved flags and the saved sensitivity, for example "1,1,1,1,1" on a first
	/// run.
	/// </summary>
	static string Saved() =>
		string.Join(",", new[] { "sound", "music", "lowquality", "autoshoot" }.Select(k => PlayerPrefs.GetInt(k))) + "," + PlayerPrefs.GetFloat("sensivity");

	[Fact]
	public void SettingsStartWithDefaultsAndToggleChangesAreSavedAndApplied()
	{
		MM_Setting first = Setting();
		Assert.Equal("1,1,1,1,1", Saved());
		// The sources are built at 0.5, yet after start Shot reads 1 and Fire reads 0.1, so start
		// overwrites both volumes.
		Assert.Equal(new[] { 1f, 0.1f }, Volumes(first));
		Assert.True(first.bbmusic.isPlaying);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.True(PlayerPref.AutoFire);
		Assert.Equal(1f, PlayerPref.Sensitivity);
		Assert.False(OffMark(first.sound));

		// The chained assignment turns all four toggles off. Each change is saved and applied at
		// once, with no frame step in between.
		first.sound.isOn = first.music.isOn = first.quality.isOn = first.auto_shoot.isOn = false;
		first.sensitivity.value = 0.4f;
		Assert.Equal("0,0,0,0,0.4", Saved());
		Assert.Equal(new[] { 0f, 0f }, Volumes(first));
		Assert.False(first.bbmusic.isPlaying);
		// The quality toggle maps on to level 3 and off to level 4.
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.False(PlayerPref.AutoFire);
		Assert.True(OffMark(first.auto_shoot));
		first.music.isOn = true;
		Assert.True(first.bbmusic.isPlaying);

		// Quality is put back to 3 and music is forced off in prefs before a second component is
		// built. The checks then show that start reapplies the saved values: quality returns to 4
		// and music stays off, even though the first component turned it on.
		QualitySettings.SetQualityLevel(3);
		PlayerPrefs.SetInt("music", 0);
		MM_Setting next = Setting();
		Assert.Equal(new[] { 0f, 0f }, Volumes(next));
		Assert.False(next.bbmusic.isPlaying);
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.False(PlayerPref.IsSoundOn || PlayerPref.AutoFire);
		Assert.Equal(0.4f, next.sensitivity.value);
		next.sound.isOn = next.music.isOn = true;
		Assert.Equal(new[] { 1f, 0.1f }, Volumes(next));
		Assert.True(next.bbmusic.isPlaying);
	}

	static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(_ => new Sprite()).ToArray();

	/// <summary>
	/// Wires four level slots, three cars, seven price sprites and the car stat tables. The private
	/// static portion_no and the static carmodel are reset through reflection because they persist
	/// from one build to the next.
	/// </summary>
	static LevelSelection Levels()
	{
		GameObject go = Build("Levels", typeof(LevelSelection));
		var levels = go.GetComponent<LevelSelection>();
		levels.Text_levelno = Enumerable.Range(0, 4).Select(i => Child(go, "no" + i, typeof(Text)).GetComponent<Text>()).ToArray();
		levels.lock_ = Enumerable.Range(0, 4).Select(i => Child(go, "lock" + i)).ToArray();
		levels.Cars = new GameObject[3];
		levels.car_name_sprite = Sprites(3);
		levels.car_price_sprite = Sprites(7);
		levels.btn_play_car_img = Sprites(2);
		levels.btn_buy_car_img = Sprites(2);
		levels.car_price = new[] { 0, 500, 800 };
		levels.power = new[] { 1, 2, 3 };
		levels.speed = new[] { 4, 5, 6 };
		levels.defence = new[] { 7, 8, 9 };
		typeof(LevelSelection).GetField("portion_no", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		LevelSelection.carmodel = 0;
		EngineLoop.Step();
		return levels;
	}

	/// <summary>
	/// Returns one character per slot, "L" for a shown lock and "-" otherwise.
	/// </summary>
	static string Locks(LevelSelection levels) => string.Concat(levels.lock_.Select(l => l.activeSelf ? "L" : "-"));

	[Fact]
	public void LevelPagesLockPastTheUnlockedCountWithinTheirBounds()
	{
		// With no saved unlock count only slot 1 is open, and the number text of a locked slot is
		// hidden.
		LevelSelection firstRun = Levels();
		Assert.Equal("-LLL", Locks(firstRun));
		Assert.False(firstRun.Text_levelno[1].gameObject.activeSelf);

		PlayerPrefs.SetInt("Total_unlock_levels", 6);
		LevelSelection levels = Levels();
		Assert.Equal("----", Locks(levels));
		// Pages hold four levels. With 6 unlocked, page 1 starts at level 5, so levels 5 and 6 are
		// open and 7 and 8 are locked ("--LL"). The slider reads page/10, which gives 0.1 here.
		levels.Btn_Next_level();
		Assert.Equal("5", levels.Text_levelno[0].text);
		Assert.Equal("--LL", Locks(levels));
		Assert.Equal(0.1f, levels.level_slider.value, 4);
		// Twelve more presses stop at page 10, whose first level is 41, with the slider at 1.
		// Presses past the last page are ignored.
		for (int i = 0; i < 12; i++)
			levels.Btn_Next_level();
		Assert.Equal("41", levels.Text_levelno[0].text);
		Assert.Equal(1f, levels.level_slider.value, 4);
		// Going back clamps at page 0, which shows level 1 with the slider at 0.
		for (int i = 0; i < 12; i++)
			levels.Btn_Back_level();
		Assert.Equal("1", levels.Text_levelno[0].text);
		Assert.Equal("----", Locks(levels));
		Assert.Equal(0f, levels.level_slider.value);
	}

	[Fact]
	public void CarsBrowseAndBuyWithTotalCoinAtTheirPrice()
	{
		// 499 coins is one short of car 1's price of 500.
		PlayerPrefs.SetInt("total_coin", 499);
		LevelSelection shop = Levels();
		Assert.Equal("499", shop.Total_coins.text);
		Assert.Same(shop.btn_play_car_img[0], shop.btn_play_car.sprite);
		shop.Btn_car_next();
		Assert.Same(shop.car_name_sprite[1], shop.car_name_img.sprite);
		// Car 1's stats come from index 1 of the power, speed and defence tables: 2, 5 and 8.
		Assert.Equal(new[] { 2f, 5f, 8f }, new[] { shop.sliderPower.value, shop.sliderspeed.value, shop.sliderdefence.value });
		Assert.Same(shop.car_price_sprite[1], shop.car_price_img.sprite);
		// A failed purchase keeps the lock shown and leaves the coins untouched.
		shop.Btn_buy();
		Assert.True(shop.locks.activeSelf);
		Assert.Equal(499, PlayerPrefs.GetInt("total_coin"));

		// Exactly 500 buys car 1. The coins drop to 0, is_car_buyed1 is set to 1, and the buy
		// button and price image switch sprites.
		PlayerPrefs.SetInt("total_coin", 500);
		shop.Btn_buy();
		Assert.Equal("0", shop.Total_coins.text);
		Assert.Equal(0, PlayerPrefs.GetInt("total_coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("is_car_buyed1"));
		Assert.False(shop.locks.activeSelf);
		Assert.Same(shop.btn_buy_car_img[1], shop.btn_buy_car.sprite);
		Assert.Same(shop.car_price_sprite[6], shop.car_price_img.sprite);

		// Going back from car 1 reaches car 0, and going back again wraps to car 2, which is still
		// locked.
		shop.Btn_car_back();
		Assert.Same(shop.car_price_sprite[0], shop.car_price_img.sprite);
		shop.Btn_car_back();
		Assert.Equal(2, LevelSelection.carmodel);
		Assert.True(shop.locks.activeSelf);
		// Two presses forward wrap 2→0→1, and car 1 comes back unlocked because the purchase was
		// saved.
		shop.Btn_car_next();
		shop.Btn_car_next();
		Assert.Same(shop.car_price_sprite[6], shop.car_price_img.sprite);
		Assert.False(shop.locks.activeSelf);
	}

	[Fact]
	public void SoundToggleSetsTheListenerVolume()
	{
		// soundonoff reads the toggle: off sets the listener volume to 0 and on sets it to 1.
		LevelSelection levels = Levels();
		levels.toggle_sound.isOn = false;
		levels.soundonoff();
		Assert.Equal(0f, AudioListener.volume);
		levels.toggle_sound.isOn = true;
		levels.soundonoff();
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void LoadLevelSetsTheMissionShowsItsSliderAndLoads()
	{
		GameObject go = Build("MM_manager", typeof(Loading), typeof(MM_manager), typeof(AllMissionInfo));
		var load = go.GetComponent<Loading>();
		load.info = go.GetComponent<AllMissionInfo>();
		load.info.MissionName = new[] { "Factory", "Harbour" };
		load.info.MissionTask = new[] { "Kill all", "Defuse" };
		load.info.TotalKillInMission = new[] { 5, 9 };
		GameObject[] sliders = { Child(go, "s1", typeof(Slider)), Child(go, "s2", typeof(Slider)) };
		Array.ForEach(sliders, s => s.SetActive(false));
		go.GetComponent<MM_manager>().OBLevelselection.LoadingSlder = sliders.Select(s => s.GetComponent<Slider>()).ToArray();
		PlayerPref.IsComeFromMenu = false;
		EngineLoop.Step();

		// Level 2 reads index 1 of the mission tables: "Harbour", "Defuse" and 9 kills. It also
		// shows the second loading slider and marks the player as coming from the menu.
		load.LoadLevel(2);
		Assert.Equal((2, 2, "Harbour", "Defuse", 9, true), (PlayerPref.LevelNo, PlayerPref.MissionNo, PlayerPref.MissionName, PlayerPref.MissionTask, PlayerPref.TotalEnemy, PlayerPref.IsComeFromMenu));
		Assert.True(sliders[1].activeSelf);
		Assert.False(sliders[0].activeSelf);
		// After 0.12 seconds the slider stops at 0.9; the next step loads level 2.
		EngineLoop.Run(0.12f);
		Assert.Equal(0.9f, load.loadingSlider.value);
		EngineLoop.Step();
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void RandomNameIsPickedAndSavedOnFirstRunThenReused()
	{
		// On a first run a non-empty name is chosen and saved under playerNameID.
		var first = Build("Name", typeof(Text), typeof(RandomName)).GetComponent<Text>();
		EngineLoop.Step();
		Assert.NotEmpty(first.text);
		Assert.Equal(first.text, PlayerPrefs.GetString("playerNameID"));
		// Once a name is saved, a new component shows the saved one instead of picking again.
		PlayerPrefs.SetString("playerNameID", "Sniper");
		var next = Build("Name", typeof(Text), typeof(RandomName)).GetComponent<Text>();
		EngineLoop.Step();
		Assert.Equal("Sniper", next.text);
	}

	[Fact]
	public void MenuInstantiateCopiesTheMenuPrefab()
	{
		// At start the spawner copies the prefab, and the clone, named "Menu(Clone)", keeps the
		// child text.
		var prefab = new GameObject("Menu");
		Child(prefab, "Canvas", typeof(Text)).GetComponent<Text>().text = "Play";
		Build("Spawner", typeof(MenuInstantiate)).GetComponent<MenuInstantiate>().Menu = prefab;
		EngineLoop.Step();
		Assert.Equal("Play", GameObject.Find("Menu(Clone)/Canvas").GetComponent<Text>().text);
	}
}
