// The start: plays the host's part for one run of mission 1 on the engine stand-in. It builds the
// scene in code, runs frames, reports each kill as the game world would, runs on past the win and
// prints what the HUD and the saved values show.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the saved mission values, builds a camera with its player, then builds the HUD object with
/// every text, slider and panel its GP_manager reads, and only then activates it. EngineLoop drives
/// the frames. Each kill raises PlayerPref.KillEnemy before gp.KillEnemy runs, so the HUD reads the
/// new count. The results are read from the HUD texts and PlayerPrefs.
/// </summary>
static class Program
{
	static T Part<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Returns an inactive object, so a later activeSelf check shows whether the game switched it
	/// on.
	/// </summary>
	static GameObject Hidden(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static void Main()
	{
		EngineLoop.Reset();
		PlayerPref.LevelNo = 1;
		PlayerPref.MissionNo = 1;
		PlayerPref.TotalEnemy = 5;

		var camera = Part<Camera>("Main Camera");
		camera.tag = "MainCamera";
		var control = camera.gameObject.AddComponent<CameraControl>();
		control.playerObj = new GameObject("FPS Player");
		control.playerObj.AddComponent<FPSPlayer>();
		Part<LibaoManager>("LibaoManager");

		// The HUD stays inactive while its groups are filled, so scripts woken when it is
		// activated find their references set.
		var hud = Hidden("GP_Manager");
		var gp = hud.AddComponent<GP_manager>();
		gp.GPMain = new GP_manager.GP_MainC {
			TxtCash = Part<Text>("TxtCash"), TxtTime = Part<Text>("TxtTime"), TxtKill = Part<Text>("TxtKill"),
			TxtGarnade = Part<Text>("TxtGarnade"), crossHair1 = new GameObject("crossHair1"), GlowArmor = Hidden("GlowArmor"),
			Menu = new GameObject("Menu"), Minimap = new GameObject("Minimap"), FPSMenu = new GameObject("FPSMenu")
		};
		gp.GPZoom = new GP_manager.Zoom { ZoomSlider = Part<Slider>("ZoomSlider") };
		gp.GPMissionInfo = new GP_manager.GP_MissionInfo();
		gp.GPGamePause = new GP_manager.GP_GamePause { music = Part<AudioSource>("music") };
		gp.GPGameCompleted = new GP_manager.GP_GameComplete {
			TxtCash = Part<Text>("TxtCash"), TxtQuest = Part<Text>("TxtQuest"), Hint = Part<Text>("Hint"), Gamecompleted = Hidden("Gamecompleted")
		};
		gp.hints = new[] { "瞄准头部可以暴击" };
		hud.SetActive(true);

		// One frame runs first, so Start methods run before any kill is reported.
		EngineLoop.Step();
		// With TotalEnemy 5 this gives five rounds of 3 seconds each, 15 seconds of play, ending
		// on the last kill.
		for (int i = 0; i < PlayerPref.TotalEnemy; i++) {
			EngineLoop.Run(3f);
			PlayerPref.KillEnemy++;
			gp.KillEnemy();
		}
		// Keeps frames running after the win, so any timed steps finish before values are printed.
		EngineLoop.Run(4f);

		Console.WriteLine();
		Console.WriteLine("time:                {0}", gp.GPMain.TxtTime.text);
		Console.WriteLine("kills:               {0}", gp.GPMain.TxtKill.text);
		Console.WriteLine("win screen:          {0}, cash {1}", gp.GPGameCompleted.Gamecompleted.activeSelf ? "shown" : "hidden", gp.GPGameCompleted.TxtCash.text);
		Console.WriteLine("TotalDoller:         {0}", PlayerPrefs.GetInt("TotalDoller"));
		Console.WriteLine("Total_unlock_levels: {0}", PlayerPrefs.GetInt("Total_unlock_levels"));
	}
}
