/*
 * Tests mission-world pieces against a running mission: a hostage, a suicide bomber, a mine, a
 * time bomb, the typed briefing, the intro and level-info screens, and slow motion. Scene builds
 * the mission, turns on gp.is_apply_change and adds a ColorCorrectionCurves effect to the main
 * camera. Put builds an object named after the component, adds the listed parts before the
 * component, and places it. Bomb adds a weapon camera facing away from the bomb, so defusing only
 * progresses after LookAtBomb turns the camera toward it. Results are read from UI text, active
 * flags, PlayerPrefs and PlayerPref after game time advances.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class WorldTests : GameTest
{
	void Scene()
	{
		Mission();
		gp.is_apply_change = true;
		GameObject.Find("Main Camera").AddComponent<ColorCorrectionCurves>();
	}

	static T Put<T>(Vector3 at, params Type[] parts) where T : Component
	{
		// The required parts come before the component type, so they exist when the component is
		// added.
		T it = Build(typeof(T).Name, [.. parts, typeof(T)]).GetComponent<T>();
		it.transform.position = at;
		return it;
	}

	[Fact]
	public void HostageRunsToTargetAfterTheReportsAndItsDeathLosesOnce()
	{
		Scene();
		var hostage = Put<Hostage>(Vector3.zero, typeof(NavMeshAgent), typeof(Animator));
		var anim = hostage.GetComponent<Animator>();
		hostage.Player = player.transform;
		hostage.Target = new GameObject("Exit").transform;
		hostage.Target.position = new Vector3(0, 0, 10);
		EngineLoop.Step();
		// After one rescue call the hostage has not moved a second later; only the second call
		// puts it into the Run state.
		hostage.Rescue_hostage();
		EngineLoop.Run(1);
		Assert.Equal(0f, hostage.transform.position.z);
		hostage.Rescue_hostage();
		EngineLoop.Run(1);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Run"));
		// With the exit at z 10 the hostage stops between 9 and 9.2, switches to Idle and then
		// stays put.
		EngineLoop.Run(2.5f);
		float stop = hostage.transform.position.z;
		Assert.InRange(stop, 9f, 9.2f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		EngineLoop.Run(1);
		Assert.Equal(stop, hostage.transform.position.z);

		// Dying twice still ends the run once: game over appears about two seconds later, with
		// cash ending at 12 and gameOverCount at 1.
		hostage.Die();
		hostage.Die();
		EngineLoop.Run(1.9f);
		Assert.False(gp.GPGameOver.GameOver.activeSelf);
		EngineLoop.Run(0.2f);
		Assert.True(gp.GPGameOver.GameOver.activeSelf);
		Assert.Equal(12, PlayerPrefs.GetInt("TotalDoller"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameOverCount"));
	}

	[Fact]
	public void SuiciderWarnsOnceWithin30AndEndsTheRunWithin3()
	{
		Scene();
		var suicider = Put<Suicide>(new Vector3(0, 0, 40), typeof(Animator));
		suicider.Target = player.transform;
		GameObject warning = gp.GetComponent<ExtraItemADs>().TextExtraWarning.gameObject;
		// At distance 40 there is no warning. At 20 the warning shows and animator layer 1 is
		// weighted 0.3, and the warning hides about 3 s later. At distance 2 the bomber
		// deactivates, the player's hit points drop to 0 and game over shows within 1.1 s.
		EngineLoop.Step();
		Assert.False(warning.activeSelf);
		suicider.transform.position = new Vector3(0, 0, 20);
		EngineLoop.Step();
		Assert.True(warning.activeSelf);
		Assert.Equal(0.3f, suicider.GetComponent<Animator>().GetLayerWeight(1));
		EngineLoop.Run(3.1f);
		Assert.False(warning.activeSelf);

		suicider.transform.position = new Vector3(0, 0, 2);
		EngineLoop.Step();
		Assert.False(suicider.gameObject.activeSelf);
		Assert.Equal(0f, player.hitPoints);
		EngineLoop.Run(1.1f);
		Assert.True(gp.GPGameOver.GameOver.activeSelf);
	}

	[Fact]
	public void MinePulsesAndWarnsOnceWithin9()
	{
		Scene();
		var mine = Put<MineLight>(new Vector3(0, 0, 20), typeof(Renderer));
		Material glow = mine.GetComponent<Renderer>().material;
		GameObject warning = gp.GetComponent<ExtraItemADs>().TextMinesNearby.gameObject;
		// While the mine is 20 away, _InnerColorPower swings between 0.25 and 1 every 0.36 s with
		// no notice. Moving it to 9 shows the mines-nearby notice, which hides about 3 s later.
		EngineLoop.Step();
		Assert.Equal(0.25f, glow.GetFloat("_InnerColorPower"));
		EngineLoop.Run(0.36f);
		Assert.Equal(1f, glow.GetFloat("_InnerColorPower"));
		EngineLoop.Run(0.36f);
		Assert.Equal(0.25f, glow.GetFloat("_InnerColorPower"));
		Assert.False(warning.activeSelf);

		mine.transform.position = new Vector3(0, 0, 9);
		EngineLoop.Step();
		Assert.True(warning.activeSelf);
		EngineLoop.Run(3.1f);
		Assert.False(warning.activeSelf);
	}

	TimeBomb Bomb()
	{
		Scene();
		// The mission gets one extra-item task with a time of 2, which matches the countdown the
		// tests read: 01:59 after 0.3 s and 00:00 after 121 s.
		gp.GPMissionInfo.IsExtraItemPick = true;
		gp.GPMissionInfo.TotalExtraItemPick = 1;
		gp.GPMissionInfo.TotalExtraItemTime = 2;
		var sight = new GameObject("Weapon Camera");
		sight.AddComponent<Camera>();
		// Turning 180° about y points the sight away from the bomb at z 3. LookAtBomb resets the
		// rotation to identity, facing +z toward the bomb.
		sight.transform.rotation = Quaternion.Euler(0, 180, 0);
		var bomb = Put<TimeBomb>(new Vector3(0, 0, 3), typeof(AudioSource), typeof(Collider));
		bomb.tag = "timeBomb";
		bomb.MMIcon = Build("Bomb icon", typeof(bl_MiniMapItem)).GetComponent<bl_MiniMapItem>();
		EngineLoop.Step();
		return bomb;
	}

	static void LookAtBomb()
	{
		GameObject.Find("Weapon Camera").transform.rotation = Quaternion.identity;
	}

	[Fact]
	public void LookingAtTheBombFor3SecondsDefusesIt()
	{
		TimeBomb bomb = Bomb();
		var task = gp.GetComponent<GP_animation>();
		GameObject icon = bomb.MMIcon.gameObject;
		// Defusing needs three seconds of looking: the achievement is still 0 at 2.9 s and 1 by
		// 3.1 s. At that point the task panel shows its 1/1 text, the countdown shows its stop
		// text, the bar is empty and the minimap icon reference no longer tests true.
		EngineLoop.Run(0.3f);
		Assert.Equal("01:59", bomb.TxtTimeBump.text);
		LookAtBomb();
		EngineLoop.Run(2.9f);
		Assert.Equal(0, PlayerPref.ExtraTask_achivement);
		EngineLoop.Run(0.2f);
		Assert.Equal(1, PlayerPref.ExtraTask_achivement);
		Assert.True(task.ExtraTaskComplete.gameObject.activeSelf);
		Assert.Equal("炸弹扩散  1/1", task.TxtExtraTaskComple.text);
		Assert.Equal("停止", bomb.TxtTimeBump.text);
		Assert.Equal("", bomb.Bar.text);
		Assert.True(bomb.SparkEffect.activeSelf);
		Assert.False(bomb.MMIcon);

		// Two seconds after the defuse the icon object is gone, the defuse text shows and the
		// spark hides. The mission is not completed, because the kill count was not reached. The
		// task panel hides within the next 8 s.
		EngineLoop.Run(2);
		Assert.False(icon);
		Assert.True(bomb.TxtDiffuse.activeSelf);
		Assert.False(bomb.SparkEffect.activeSelf);
		Assert.Equal("", bomb.TxtTimeBump.text);
		Assert.False(gp.GPGameCompleted.Gamecompleted.activeSelf);
		EngineLoop.Run(8);
		Assert.False(task.ExtraTaskComplete.gameObject.activeSelf);
	}

	[Fact]
	public void DefusingTheBombAfterTheKillsWinsTheMission()
	{
		Bomb();
		PlayerPref.KillEnemy = PlayerPref.TotalEnemy;
		LookAtBomb();
		// Looking away pauses progress without resetting it. 1.5 s of looking before and 1.8 s
		// after add past 3 s, while the 3 s spent facing away do not count. With every enemy
		// killed, the mission-completed panel shows about 2 s after the defuse.
		EngineLoop.Run(1.5f);
		GameObject.Find("Weapon Camera").transform.rotation = Quaternion.Euler(0, 180, 0);
		EngineLoop.Run(3);
		Assert.Equal(0, PlayerPref.ExtraTask_achivement);
		LookAtBomb();
		EngineLoop.Run(1.8f);
		Assert.Equal(1, PlayerPref.ExtraTask_achivement);
		Assert.False(gp.GPGameCompleted.Gamecompleted.activeSelf);
		EngineLoop.Run(2);
		Assert.True(gp.GPGameCompleted.Gamecompleted.activeSelf);
	}

	[Fact]
	public void TheBombCountdownHoldsAtZero()
	{
		TimeBomb bomb = Bomb();
		// 121 s runs past the two-minute countdown, and the display holds at 00:00.
		EngineLoop.Run(121);
		Assert.Equal("00:00", bomb.TxtTimeBump.text);
	}

	Typewriter[] Briefing()
	{
		Mission();
		// A one-entry mission table; each line reads its field from it according to its Is flag.
		var table = Build("AllMissionInfo", typeof(AllMissionInfo)).GetComponent<AllMissionInfo>();
		table.MissionName = ["Dawn"];
		table.MissionDate = ["May 1"];
		table.MissionLocation = ["Port"];
		var briefing = new GameObject("Briefing");
		var flying = new GameObject("Flying Camera");
		flying.SetActive(false);
		var lines = new Typewriter[3];
		for (int i = 0; i < 3; i++)
		{
			lines[i] = Build("Line " + i, typeof(Typewriter)).GetComponent<Typewriter>();
			lines[i].transform.SetParent(briefing.transform);
			lines[i].ObAllmissoninfo = table;
			lines[i].info = briefing;
			lines[i].FlyingCamera = flying;
			if (i > 0)
				lines[i - 1].nextTypewriter = lines[i];
		}
		lines[0].doStart = lines[0].IsName = true;
		lines[1].IsDate = true;
		lines[2].IsLocation = true;
		return lines;
	}

	[Fact]
	public void BriefingTypesTheMissionLinesThenShowsTheTaskAndLeaves()
	{
		Typewriter[] lines = Briefing();
		GameObject flying = lines[2].FlyingCamera;
		EngineLoop.Step();
		Assert.Equal("任", lines[0].MissionDetailsTextField.text);
		EngineLoop.Run(0.5f);
		Assert.Equal("任务: Dawn", lines[0].MissionDetailsTextField.text);
		Assert.Equal("日期: May 1", lines[1].MissionDetailsTextField.text);
		Assert.Equal("位置: Port", lines[2].MissionDetailsTextField.text);
		Assert.False(flying.activeSelf);
		EngineLoop.Run(1);
		Assert.True(flying.activeSelf);
		Assert.True(gp.GetComponent<GP_animation>().TargetTask.gameObject.activeSelf);
		Assert.False(lines[0]);
	}

	[Fact]
	public void SkippingStopsTheBriefing()
	{
		Typewriter[] lines = Briefing();
		EngineLoop.Run(0.1f);
		lines[0].doSkip = true;
		EngineLoop.Run(2);
		Assert.Equal("任务: D", lines[0].MissionDetailsTextField.text);
		Assert.Equal("", lines[1].MissionDetailsTextField.text);
		Assert.False(lines[2].FlyingCamera.activeSelf);
		Assert.True(lines[0]);
	}

	[Fact]
	public void IntroShowsTheLevelInfoFromTheMenuAndTheTaskOtherwise()
	{
		// Two identically built intros take different branches. The first shows the other-level
		// info with the flying camera off; the second shows the flying camera and the target task.
		// The choice therefore depends on state left by the first.
		var fromMenu = Build("Intro", typeof(GP_animation), typeof(StartLevel_info)).GetComponent<StartLevel_info>();
		EngineLoop.Step();
		Assert.True(fromMenu.other_level_info.activeSelf);
		Assert.False(fromMenu.FlyingCamera.activeSelf);
		var again = Build("Intro", typeof(GP_animation), typeof(StartLevel_info)).GetComponent<StartLevel_info>();
		EngineLoop.Step();
		Assert.False(again.other_level_info.activeSelf);
		Assert.True(again.FlyingCamera.activeSelf);
		Assert.True(again.GetComponent<GP_animation>().TargetTask.gameObject.activeSelf);
	}

	[Fact]
	public void LevelInfoShowsTheMissionPanelAfterSkiptimeUnlessSkipped()
	{
		var shown = Build("Info", typeof(Info)).GetComponent<Info>();
		var skipped = Build("Info", typeof(Info)).GetComponent<Info>();
		EngineLoop.Step();
		// Both intros call newsd, and one is skipped straight away. The shown one brings up the
		// title, the skip button and music, and shows Missioninfosimple at 20 s. The skipped one
		// never shows the panel, and both objects are destroyed about a second later.
		shown.newsd();
		skipped.newsd();
		skipped.skipinfo();
		Assert.True(shown.title.gameObject.activeSelf && shown.skip.gameObject.activeSelf && shown.music.isPlaying);
		EngineLoop.Run(19.9f);
		Assert.False(shown.Missioninfosimple.activeSelf);
		EngineLoop.Run(0.2f);
		Assert.True(shown.Missioninfosimple.activeSelf);
		Assert.False(skipped.Missioninfosimple.activeSelf);
		EngineLoop.Run(1);
		Assert.False(shown);
		Assert.False(skipped);
	}

	[Fact]
	public void SlowMotionSlowsTimeAndPhysics()
	{
		// Slow motion sets fixedDeltaTime and the next frame's deltaTime to 0.001. After 2 s
		// timeScale is back at 1 and fixedDeltaTime at 0.02.
		Build("Time", typeof(TimeManager)).GetComponent<TimeManager>().DoSlowmotion();
		Assert.Equal(0.001f, Time.fixedDeltaTime, 5);
		EngineLoop.Step();
		Assert.Equal(0.001f, Time.deltaTime, 5);
		EngineLoop.Run(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
	}
}
