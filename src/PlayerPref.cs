/*
 * Static fields that hold game-wide state shared by scripts across scenes, such as score, mission,
 * weapons, quest counts and menu settings. It has no instances or methods, and nothing here saves
 * to disk.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class PlayerPref  {
	
	/// <summary>
	/// All Condition in Game.
	/// </summary>
	
	public static int Score;
	public static int Health;
	public static int Remaining_Bullet;
	public static int KillEnemy;
	public static int BulletLeft;
	public static int Ammo;
	/// <summary>
	/// Fields with an initializer start from that value; all other fields start at the type default
	/// (0, false or null).
	/// </summary>
	public static int Fov=1;
	
	public static int LevelNo;
	public static int TotalDoller;
	public static int TotalMedal;
	public static int TotalGrenade;
	public static int TotalArmor;
	public static int TotalEnemyKills;
	public static int HeadShoot;
	public static int TotalHeadShoot;
	/// <summary>
	/// Quest.Start recomputes this as the number of quests that are ready to claim, and
	/// Quest.claimQuest decrements it after each claim.
	/// </summary>
	public static int TotalQuest=0;
	
	public static int primarygun;
	public static int secondarygun=2;
	public static int CurrentGunIndex;
	public static int RewardedBonus;
	public static int DefuseBombTime;
	
	public static int ExtraTask_achivement=0;
	public static int TotalExtraTask=0;

	public static int Range_AutoFire=500;
	
	
	/// <summary>
	/// TotalEnemy and MissionNo start at 10 and 1 until other code overwrites them.
	/// </summary>
	public static int TotalEnemy=10; 
	public static int MissionNo=1;
	
	public static float TotalTimePlayed;
	public static float Sensitivity;
	
	public static bool IsGameOver;
	public static bool IsGamePause;
	public static bool IsZoom;
	public static bool IsPickArmor;
	public  static bool IsStartArmor;
	public static  bool isGarnadeThrough=false;
	/// <summary>
	/// MineLight sets this to true the first time the player comes within 9 units of a mine, so the
	/// nearby-mines notice fires once until something clears it.
	/// </summary>
	public static  bool isMinesTextShow=false;
	public static  bool isExtraItemPick=false;
	/// <summary>
	/// While true, MineLight looks up the GP_Manager object and calls its ExtraItemADs; while
	/// false, that lookup and call are skipped.
	/// </summary>
	public static bool is_apply_change=true;
	
	public static bool Use_AutoFire = true;
	public static bool isGoWeaponShop=false;
	
	//menu_Control
	
	public static bool AutoFire=true;
	public static bool IsSoundOn=true;
	public static bool IsMusicOn=true; 
	public static bool IsQualityLow=true;
	/// <summary>
	/// StartLevel_info reads this once in Start and then sets it to false, so it is only true for
	/// the first level load after it was last set.
	/// </summary>
	public static bool IsComeFromMenu=true;
	public static string CurrentWeaponName="Sniper";
	public static string RewardedBonusType="Cash";
	public static string MissionTask="Eleminate all Enemies in the first mission";
	public static string MissionName="SuicideFactory";
	
	public static Slider Menu_Loading;
	
	public static GameObject CurrentGun;
	
	
	
}
