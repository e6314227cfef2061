/*
 * Checks the battle-royale flow in two parts. Loading.loadCJ sets the mission prefs and loads
 * level 6 once the slider has finished. CJManager spawns NPC clones at its points, counts their
 * deaths and shows the CJJS result when all are dead. Spawns are observed through the nested Npc
 * script, whose Awake records each instance, because Instantiate awakes every clone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class BattleRoyaleTests : GameTest
{
	/// <summary>
	/// The prefabs' own Npc components also register in Awake, which is why the test clears spawned
	/// after adding them.
	/// </summary>
	class Npc : AI
	{
		public static readonly List<Npc> spawned = new List<Npc>();
		void Awake() { spawned.Add(this); }
	}

	[Fact]
	public void LoadCJSetsLevelSixAndLoadsItWithTheSliderFollowing()
	{
		var loading = Build("Loading", typeof(Loading)).GetComponent<Loading>();
		EngineLoop.Step();

		loading.loadCJ();

		Assert.Equal(6, PlayerPref.LevelNo);
		Assert.Equal(6, PlayerPref.MissionNo);
		Assert.Equal(100, PlayerPref.TotalEnemy);
		Assert.Equal("大吉大利 今晚吃鸡", PlayerPref.MissionName);
		Assert.Equal("杀死所有敌人", PlayerPref.MissionTask);
		Assert.True(PlayerPref.IsComeFromMenu);
		// After 0.12 seconds the slider stands at 0.9 but the level is still 0; the load happens
		// on the next Step.
		EngineLoop.Run(0.12f);
		Assert.Equal(0.9f, loading.loadingSlider.value);
		Assert.Equal(0, Application.loadedLevel);
		EngineLoop.Step();
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void CJManagerSpawnsOneASecondAndEndsInTheResultOnceAllAreSpawnedAndDead()
	{
		PlayerPrefs.SetInt("TotalDoller", 100);
		PlayerPrefs.SetString("playerNameID", "幽魂");
		PlayerPref.TotalEnemy = 100;
		var cj = new GameObject("CJManager").AddComponent<CJManager>();
		cj.creatPointParent = new GameObject("points").transform;
		for (int i = 1; i <= 3; i++)
			Child(cj.creatPointParent.gameObject, "point").transform.position = new Vector3(i, 0, 0);
		cj.npcPrefab = new[] { new GameObject("a"), new GameObject("b") };
		foreach (GameObject prefab in cj.npcPrefab)
			prefab.AddComponent<Npc>();
		Npc.spawned.Clear();
		Mission();
		cj.gpm = gp;
		var result = (CJJS)Add(gp.cjjs, typeof(CJJS));
		Wire(result, gp.cjjs);
		// The grading starts disabled so that the result screen turning it on can be checked.
		var grading = Camera.main.gameObject.AddComponent<ColorCorrectionCurves>();
		grading.enabled = false;

		// The first Step spawns one clone, and the kill text counts down from TotalEnemy, showing
		// 99/100.
		EngineLoop.Step();
		Assert.Single(Npc.spawned);
		Assert.Equal("99/100", gp.GPMain.TxtKill.text);
		EngineLoop.Run(1);
		Assert.Equal(2, cj.npcCount);
		PlayerPref.KillEnemy++;
		cj.playerKillAdd();
		cj.npcDead();
		gp.KillEnemy();
		Assert.Equal("98/100", gp.GPMain.TxtKill.text);
		cj.npcDead();
		Assert.False(gp.cjjs.activeSelf);

		EngineLoop.Run(98, 1);
		// Spawning ends at 99 clones with TotalEnemy at 100. Each clone is placed on one of the
		// three points at x 1 to 3 and is named after one of the two prefabs.
		Assert.Equal(99, Npc.spawned.Count);
		Assert.All(Npc.spawned, n => Assert.True(n.cjAI && n.factionNum == 3 && n.transform.position.x > 0));
		Assert.Equal(3, Npc.spawned.Select(n => n.transform.position.x).Distinct().Count());
		Assert.Equal(2, Npc.spawned.Select(n => n.name).Distinct().Count());
		// Two deaths were reported earlier, so these 96 make 98 and the result stays hidden; the
		// next death makes 99, all the spawned clones.
		for (int i = 0; i < 96; i++)
			cj.npcDead();
		Assert.False(gp.cjjs.activeSelf);
		cj.npcDead();

		Assert.True(gp.cjjs.activeSelf && grading.enabled && result.cjwenzi.activeSelf && !result.sbwenzi.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("chijicishu"));
		Assert.Equal("1", result.mc.text);
		Assert.Equal("1", result.kill.text);
		Assert.Equal("幽魂", result.name.text);
		// The 990 shown is added to the 100 saved at the start, giving 1090.
		Assert.Equal("990", result.jingli.text);
		Assert.Equal(1090, PlayerPrefs.GetInt("TotalDoller"));
	}
}
