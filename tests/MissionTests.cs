using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	[Fact]
	public void StartReadsTheSavesShowsTheKillsAndUsesOneArmor()
	{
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
}
