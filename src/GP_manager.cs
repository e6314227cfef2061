/*
 * Runs the in-level HUD and the end of a mission. Start resets the static PlayerPref state, reads
 * saved counters from PlayerPrefs and fills the labels. Update then runs the clock each frame.
 * Other scripts call the public methods to refresh the kill, ammo, grenade, armor and health
 * displays. KillEnemy saves stats and calls CheckMissionCompleteCondition, which queues
 * GameCompleted and then TimeControll with Invoke; a loss goes through Timeover or a direct call
 * to GameOver. Both end screens mute audio, set PlayerPref.IsGameOver (which makes Update stop)
 * and freeze play with Time.timeScale = 0, while zooming hides the touch controls and moves the
 * current gun to another layer through a delayed coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Hostage reaches this component through GameObject.Find("GP_Manager"), so the object carrying it
/// needs that name.
/// </summary>
public class GP_manager : MonoBehaviour {
	/// <summary>
	/// Start copies this into PlayerPref.is_apply_change, and Hostage only links to this manager
	/// when it is true.
	/// </summary>
	public bool is_apply_change;
	public GameObject xuelaing;
	public GameObject danyao;
	/// <summary>
	/// Serializable so its Text, Image and GameObject slots can be filled in the Inspector; most
	/// HUD methods below use these references without null checks.
	/// </summary>
	[Serializable]
	public class GP_MainC
	{
		public Text TxtCash;
		public Text TxtHealth;
		public Text TxtBulletLeft;
		public Text TxtTime;
		public Text TxtKill;
		public Text TxtAmmo;
		public Text TxtAmmoPrimary;
		public Text TxtGarnade;
		public Image ImgArmor;
		public Image PowerBar;
		public GameObject crossHair1;
		public GameObject crossCentre;
		public GameObject Menu;
		public GameObject Pause;
		public GameObject Minimap;
		public GameObject FPSMenu;
		public GameObject GlowArmor;
		public GameObject powerbar;
		public GameObject ArmorAds;
	};
	public GP_MainC GPMain;
	
	[Serializable]
	public class Zoom
	{
		public GameObject Zoomimage;
		public GameObject MainMenu;
		public GameObject Jump;
		public GameObject garnade;
		public GameObject Gun;
		public GameObject MoveInput;
		
		public Slider ZoomSlider;
		public Camera WeaponCamera;
	};
	public Zoom GPZoom;
	
	[Serializable]
	public class GP_GameComplete
	{
		public Text TxtCash;
		public Text TxtQuest;
		public Text Hint;
		public GameObject Gamecompleted;
	};
	public GP_GameComplete GPGameCompleted;
	
	[Serializable]
	public class GP_GamePause
	{
		public Text hint;
		public GameObject Pause;
		public AudioSource music;
	};
	public GP_GamePause GPGamePause;
	
	[Serializable]
	public class GP_GameOver
	{
		public GameObject GameOver;
		public Text Cash;
		public Text Quest;
		public Text Hint;
	};
	public GP_GameOver GPGameOver;
	
	[Serializable]
	public class GP_MissionInfo
	{
		/// <summary>
		/// Countdown length in minutes; Resetvalues copies it into PlayerPref.DefuseBombTime.
		/// </summary>
		public int TotalExtraItemTime;
		/// <summary>
		/// When true, Update counts down instead of up, and a mission also needs the extra-item
		/// count before it completes.
		/// </summary>
		public bool IsExtraItemPick;
		public int TotalExtraItemPick;		
	};
	public GP_MissionInfo GPMissionInfo;

	public GameObject guide;
	
	private WeaponEffects WeaponEffectsComponent;
	
	/// <summary>
	/// Start value of the armor ring tween; StartArmor sets it back to 1 on each call.
	/// </summary>
	private float armortime = 1f;
	
	private float minutes;
	private float seconds;
	private float timeLeft;
	/// <summary>
	/// Static, so every instance shares one value: seconds of unpaused play since Resetvalues,
	/// which saveTotalTime also adds to the saved total.
	/// </summary>
	public static float timer;
	
	private int bulletLeft;
	public AllMissionInfo info;
	
	/// <summary>
	/// The pause, win and loss screens each show one entry picked at random; Random.Range with int
	/// bounds excludes hints.Length, so an empty array makes those lookups throw.
	/// </summary>
	public string[] hints;
	
	public GameObject cjjs;
	
	void Start()
	{
		// The ad flags decide whether xuelaing and danyao are shown; each object is null-checked,
		// so either may be left unassigned.
		if (!ADManager.GetAdFlag(10)) {
			if(xuelaing)
				xuelaing.SetActive(false);
		}else{
			if(xuelaing)
				xuelaing.SetActive(true);
		}
		if (!ADManager.GetAdFlag(11)) {
			if(danyao)
				danyao.SetActive(false);
		}else{
			if(danyao)
				danyao.SetActive(true);
		}

		//Enable Sound

		AudioListener.volume =1;
		// Cached for the explosion in Timeover; this needs Camera.main to carry a CameraControl
		// whose playerObj has an FPSPlayer.
		WeaponEffectsComponent = Camera.main.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>().WeaponEffectsComponent;

		// Runs before the labels are filled, so kills, health and the flags read fresh per-run
		// values.
		Resetvalues();
		
		PlayerPref.TotalDoller = PlayerPrefs.GetInt("TotalDoller");
		PlayerPref.TotalMedal = PlayerPrefs.GetInt("TotalMedal");
		PlayerPref.is_apply_change = is_apply_change;		
		
		// Any move of the slider rewrites PlayerPref.Fov and clears the pause and game-over flags
		// through ValueChangeCheck.
		GPZoom.ZoomSlider.onValueChanged.AddListener( (float a) => { ValueChangeCheck(); });
		
		GPMain.TxtKill.text = PlayerPref.KillEnemy.ToString()+"/"+PlayerPref.TotalEnemy.ToString();
		// Level 6 shows a count from CJManager instead: with npcCreateCount 40 the label reads
		// "59/100".
		if (PlayerPref.LevelNo == 6) {
			GPMain.TxtKill.text = (99 - CJManager._cjManager.npcCreateCount).ToString()+"/"+"100";
		}
		bulletLeft = PlayerPref.BulletLeft + 1;
		
		GPMain.TxtCash.text = PlayerPref.TotalDoller.ToString();
		
		CrossHairHide();
		

		
		// Stores the mission's enemy target under a per-mission key, for example "Total Enemy In
		// Mission 3".
		PlayerPrefs.SetInt("Total Enemy In Mission "+PlayerPref.MissionNo, PlayerPref.TotalEnemy);
		PlayerPref.TotalGrenade = PlayerPrefs.GetInt("TotalGarnade");
		PlayerPref.TotalArmor = PlayerPrefs.GetInt("TotalArmor");
		GPMain.TxtGarnade.text = PlayerPref.TotalGrenade.ToString();
		
		// Order matters: ArmorAdsShow clears IsPickArmor first, so usearmor can use up one stored
		// armor when the level starts.
		ArmorAdsShow();
		usearmor();
	}
	
	
	/// <summary>
	/// Zeroes the shared timer and the per-run PlayerPref fields, copying the mission settings from
	/// GPMissionInfo.
	/// </summary>
	private void Resetvalues ()
	{
		timer = 0.0f;

 
		PlayerPref.DefuseBombTime = GPMissionInfo.TotalExtraItemTime;
		PlayerPref.isExtraItemPick = GPMissionInfo.IsExtraItemPick;
		PlayerPref.ExtraTask_achivement = 0;
		PlayerPref.TotalExtraTask = GPMissionInfo.TotalExtraItemPick;
		PlayerPref.Fov = 15;
		PlayerPref.Health = 100;
		PlayerPref.KillEnemy = 0;
		
		PlayerPref.IsGameOver = false;
		PlayerPref.IsGamePause= false;
		PlayerPref.isMinesTextShow = false;
		
		PlayerPref.isGarnadeThrough = false;
	}
	
	/// <summary>
	/// Listener for the slider; the int cast truncates, so a value of 25.7 gives an Fov of 25.
	/// </summary>
	public void ValueChangeCheck ()
	{
		PlayerPref.Fov = (int)GPZoom.ZoomSlider.value;
		PlayerPref.IsGameOver = false;
		PlayerPref.IsGamePause= false;

	}
	void Update(){
		// While the game is paused or over, the clock and the grenade label stop updating.
		if (PlayerPref.IsGameOver || PlayerPref.IsGamePause) {
			return;
		}
		timer += Time.deltaTime;
		
		if (PlayerPref.isExtraItemPick) 
		{
			// Countdown mode: DefuseBombTime is in minutes. With 2 minutes and 30.5 s played,
			// timeLeft = 89.5, shown as "1:29".
			timeLeft = 60 * PlayerPref.DefuseBombTime - timer;
			// Clamp with timeLeft as the upper bound only cuts the lower end, so the value never goes
			// below 0.
			timeLeft = Mathf.Clamp (timeLeft, 0, timeLeft);
			minutes = Mathf.Floor (timeLeft / 60);
			seconds = Mathf.Floor (timeLeft % 60);
			if (timeLeft <= 10)
				GPMain.TxtTime.color = Color.red;
			if (timeLeft <= 0) {
				Timeover (Camera.main.transform.position);
			}
		} else 
		{
			// Count-up mode: 125 s of play shows "2:05".
			minutes = Mathf.Floor (timer / 60);
			seconds = Mathf.Floor (timer % 60);
		}
		
		// {1:00} pads the seconds to two digits.
		GPMain.TxtTime.text = string.Format ("{0:0}:{1:00}", minutes, seconds);    
		
		
		// The Escape pause only works in the Windows editor; it opens the panel and freezes time
		// but leaves IsGamePause unset.
		if (Input.GetKeyUp (KeyCode.Escape) && Application.platform == RuntimePlatform.WindowsEditor) 
		{
			GPMain.Pause.SetActive (true);
			Time.timeScale = 0.0f;
		}
		if (GPMain.TxtGarnade) {
			GPMain.TxtGarnade.text = PlayerPref.TotalGrenade.ToString ();
		}
	}
	
	/// <summary>
	/// Time has run out: this deals 200 damage to the object named "FPS Player", empties the health
	/// bar, shows an explosion at the point and schedules GameOver one scaled second later.
	/// </summary>
	public void Timeover (Vector3 point)
	{
		GameObject.Find("FPS Player").GetComponent<FPSPlayer>().ApplyDamage(200,null,false);
		
		Health (0.0f);
		
		WeaponEffectsComponent.ExplosionEffect (point);
		Invoke ("GameOver", 1.0f);
	}
	
	public void Health (float health)
	{
		// Health is stored clamped to 0–100 and truncated, so 72.9 becomes 72.
		PlayerPref.Health = (int)Mathf.Clamp (health, 0.0f, 100.0f);
		
		
		// If the rounded health is below 40, the glow bar replaces the plain one; 39.6 rounds to
		// 40 and keeps the plain bar.
		if (Mathf.Clamp (Mathf.Round (health), 0.0f, 100.0f) >= 40.0f) 
		{
			GPMain.powerbar.transform.Find ("bar_simple").gameObject.SetActive (true);	
			GPMain.powerbar.transform.Find ("bar_glow").gameObject.SetActive (false);
		} else 
		{
			GPMain.powerbar.transform.Find ("bar_simple").gameObject.SetActive (false);	
			GPMain.powerbar.transform.Find ("bar_glow").gameObject.SetActive (true);
		}
		
		// Both bars get the same fill, so switching between them keeps the level shown: a health
		// of 72 gives a fill of 0.72.
		GPMain.powerbar.transform.Find ("bar_simple").GetComponent<Image> ().fillAmount = PlayerPref.Health * 0.01f;
		GPMain.powerbar.transform.Find ("bar_glow").GetComponent<Image> ().fillAmount = PlayerPref.Health * 0.01f;
	}
	
	/// <summary>
	/// Reads the saved count rather than the in-memory one, takes one away without going below 0
	/// and writes it back; with 0 saved, the count stays 0.
	/// </summary>
	public void usegarnade ()
	{
		PlayerPref.TotalGrenade = PlayerPrefs.GetInt ("TotalGarnade");
		 
		PlayerPref.TotalGrenade--;
		PlayerPref.TotalGrenade = Mathf.Clamp (PlayerPref.TotalGrenade, 0, PlayerPref.TotalGrenade);
		PlayerPrefs.SetInt ("TotalGarnade", PlayerPref.TotalGrenade);
		GPMain.TxtGarnade.text = Mathf.Clamp (PlayerPref.TotalGrenade,0,PlayerPref.TotalGrenade).ToString();
	}
	/// <summary>
	/// Uses up one saved armor only when no armor is active, then sets IsPickArmor and shows
	/// GlowArmor; StartArmor runs the countdown.
	/// </summary>
	public void usearmor ()
	{
		PlayerPref.TotalArmor = PlayerPrefs.GetInt ("TotalArmor");
		Debug.Log ("usearmor");
		if (!PlayerPref.IsPickArmor && PlayerPref.TotalArmor >= 1) 
		{
			PlayerPref.TotalArmor--;
			PlayerPref.TotalArmor = Mathf.Clamp (PlayerPref.TotalArmor, 0, PlayerPref.TotalArmor);
			PlayerPrefs.SetInt ("TotalArmor", PlayerPref.TotalArmor);
			PlayerPref.IsPickArmor = true;
			GPMain.GlowArmor.SetActive (true);
		}
	}
	
	/// <summary>
	/// Clears both armor flags, so the next usearmor call can take another armor.
	/// </summary>
	public void ArmorAdsShow()
	{
		PlayerPref.IsPickArmor = false;
		PlayerPref.IsStartArmor = false;
	}
	
	/// <summary>
	/// Writes 3 to upgradearmor and reads it back, so the tween always lasts 3 × 5 = 15 seconds;
	/// UpdateArmor drains the ring and armorend runs when it ends.
	/// </summary>
	public void StartArmor ()
	{
		Debug.Log ("StartArmor");
		
		PlayerPrefs.SetInt ("upgradearmor", 3);
		float untilUpdates = PlayerPrefs.GetInt ("upgradearmor")*5;
		
		armortime = 1f;
		
		// Tweens the ring's fillAmount from full (1) to 0.
		iTween.ValueTo(gameObject, iTween.Hash("from",armortime,"to",armortime*0f,"time",untilUpdates,"onupdate","UpdateArmor","oncomplete","armorend"));
	}
	
	void UpdateArmor(float newvalue){
		GPMain.ImgArmor.fillAmount = newvalue;
		
	}
	/// <summary>
	/// Hides the glow and clears the flags, so another armor can then be used.
	/// </summary>
	void armorend()
	{
		PlayerPref.IsPickArmor = false;
		PlayerPref.IsStartArmor = false;
		GPMain.GlowArmor.SetActive (false);
		ArmorAdsShow();
	}
	
	/// <summary>
	/// Fills the secondary and primary ammo labels as bulletsLeft/ammo; weaponOrder is indexed by
	/// the gun choice plus 2, so a secondarygun of 1 reads entry 3.
	/// </summary>
	public void Ammo ()
	{
		GameObject weaponObj = Camera.main.transform.GetComponent<CameraControl>().weaponObj;
		PlayerWeapons playerWeapons = weaponObj.GetComponentInChildren<PlayerWeapons>();
		weaponObj = playerWeapons.weaponOrder[PlayerPref.secondarygun+2];
		WeaponBehavior weaponBehavior = weaponObj.GetComponent<WeaponBehavior>();
		GPMain.TxtAmmo.text = weaponBehavior.bulletsLeft.ToString() + "/" + weaponBehavior.ammo.ToString();
		weaponObj = playerWeapons.weaponOrder[PlayerPref.primarygun+2];
		weaponBehavior = weaponObj.GetComponent<WeaponBehavior>();
		GPMain.TxtAmmoPrimary.text = weaponBehavior.bulletsLeft.ToString() + "/" + weaponBehavior.ammo.ToString();
	}
	
	/// <summary>
	/// Reads PlayerPref.KillEnemy as it already stands and never changes it; this method only
	/// refreshes the label, saves stats and checks completion.
	/// </summary>
	public void KillEnemy ()
	{
		GPMain.TxtKill.text = PlayerPref.KillEnemy.ToString()+"/"+PlayerPref.TotalEnemy.ToString();
		if (PlayerPref.LevelNo == 6) {
			GPMain.TxtKill.text = (99 - CJManager._cjManager.npcCreateCount).ToString()+"/"+"100";
		}

		// The all-missions and per-weapon totals rise by one per call, so two calls for one kill
		// count it twice.
		saveTotalEnemiesInMission ();
		SaveTotalEnemiesKillInAllMission ();
		SaveTotalEnemiesKillByWeapon ();
		
		CheckMissionCompleteCondition ();
		
		//After Killing Of Every Enemy Check Clear Area
		if (gameObject.GetComponent<Target>()) {
			gameObject.GetComponent<Target>().checkClearArea();	
		}
	}

	public void CheckMissionCompleteCondition()
	{
		// Fires on every kill at or past the target, unless a GameCompleted is already queued.
		if (PlayerPref.KillEnemy >= PlayerPref.TotalEnemy && !IsInvoking ("GameCompleted"))
		{
			
			if (GPMissionInfo.IsExtraItemPick)
			{
				// A mission with extra items completes only when both the kill target and the
				// extra-task count are met.
				if (PlayerPref.ExtraTask_achivement >= GPMissionInfo.TotalExtraItemPick) 
				{
					GP_animation extraTask = GameObject.Find("GP_Manager").GetComponent<GP_animation>();
					if(extraTask)
						extraTask.ExtraTaskCompleteHide();
					
					ratesusandlevelcompletesave();
					Invoke ("GameCompleted", 2.0f);

				Debug.Log ("(allkill = "+PlayerPref.KillEnemy);
					// GameCompleted has already set timeScale to 0, so this scaled-time Invoke
					// fires only after something sets timeScale back, such as the popup callback,
					// and then freezes time again.
					Invoke ("TimeControll", 3.0f);
				}
				//After killing of Enemies Show extra Target Task
				if (PlayerPref.ExtraTask_achivement == 0){
					GP_animation extraTask = GameObject.Find("GP_Manager").GetComponent<GP_animation>();
					if(extraTask)
						extraTask.TargetTaskTextShow();
				}
			} else
			{
				ratesusandlevelcompletesave();
				Invoke ("GameCompleted", 2.0f);
				Invoke ("TimeControll", 3.0f);
			}
		}
						
	}
	
	/// <summary>
	/// Unlocks the next mission by saving MissionNo + 1 when the stored count is not ahead: mission
	/// 3 with 2 saved becomes 4. Mission 5 sets the value to 5 whatever was saved.
	/// </summary>
	void ratesusandlevelcompletesave()
	{
		Debug.Log ("RAte us window enter");

		int temp_count = PlayerPrefs.GetInt ("Total_unlock_levels");
		if (temp_count <= PlayerPref.MissionNo) 
		{
			PlayerPrefs.SetInt ("Total_unlock_levels",(PlayerPref.MissionNo + 1));
		}
		if (PlayerPref.MissionNo == 5)
		{
			PlayerPrefs.SetInt ("Total_unlock_levels",5);
		}
	}
	
	void TimeControll ()
	{
		Time.timeScale = 0;
	}

	/// <summary>
	/// Keeps the best kill count for each mission, storing KillEnemy only when it beats the saved
	/// value; the key has no space before the number, as in "Total Enemies Kill In Mission3".
	/// </summary>
	public void saveTotalEnemiesInMission(){
		if (PlayerPref.KillEnemy > PlayerPrefs.GetInt ("Total Enemies Kill In Mission" + PlayerPref.MissionNo)) 
		{
			PlayerPrefs.SetInt ("Total Enemies Kill In Mission" + PlayerPref.MissionNo, PlayerPref.KillEnemy);
		}
	}

	public void SaveTotalEnemiesKillInAllMission ()
	{
		int temp = PlayerPrefs.GetInt ("Total Enemies Kills In All Missions");
		temp = temp + 1;
		PlayerPrefs.SetInt ("Total Enemies Kills In All Missions", temp);
	}

	public void SaveTotalEnemiesKillByWeapon ()
	{
		// The key uses CurrentWeaponName at the moment of the call.
		int temp = PlayerPrefs.GetInt ("Total Enemies Kills By Weapon " + PlayerPref.CurrentWeaponName);
		temp = temp + 1;
		PlayerPrefs.SetInt ("Total Enemies Kills By Weapon " + PlayerPref.CurrentWeaponName, temp);
	}
	
	/// <summary>
	/// Counts shots under the key "Total " + shottype. On level 6 each call also adds 200 to
	/// CJManager's jinbi, and a "HeadShot" plays the headshot animation in ExtraItemADs.
	/// </summary>
	public void SaveTotalHeadShoot (string shottype)
	{
		int temp = PlayerPrefs.GetInt ("Total " + shottype);
		temp = temp + 1;
		
		if (PlayerPref.LevelNo == 6) {
			CJManager._cjManager.jinbi += 200;

		}
		if(shottype=="HeadShot"){
			gameObject.GetComponent<ExtraItemADs>().headshoot_in();
		}
		PlayerPrefs.SetInt ("Total " + shottype, temp);
	}

	// Save Total Time Played in application for Stats
	public void saveTotalTime(){
		PlayerPref.TotalTimePlayed = PlayerPrefs.GetFloat("Total Time Played");
		PlayerPref.TotalTimePlayed = PlayerPref.TotalTimePlayed + timer;
		PlayerPrefs.SetFloat("Total Time Played",PlayerPref.TotalTimePlayed);
	}
	
	public void GameCompleted ()
	{
		// The coroutine waits in real time, because timeScale is already 0 when it resumes.
		StartCoroutine (showGameoverADs ());
		// Resume later sets the listener volume back to 1.
		AudioListener.volume =0;
		
		GPGamePause.music.Pause();
		// Setting this stops the clock in Update, so the timer that saveTotalTime adds next stays
		// fixed.
		PlayerPref.IsGameOver = true;
		
		saveTotalTime ();
		GPGameCompleted.Gamecompleted.SetActive (true);
		
		GPMain.Menu.SetActive (false);
		GPMain.Minimap.SetActive (false);
		GPMain.FPSMenu.SetActive (false);
		
		GPGameCompleted.Hint.text = hints[UnityEngine.Random.Range(0,hints.Length)];
		GPGameCompleted.TxtQuest.text = PlayerPref.TotalQuest.ToString();
		// Adds 12 plus 2 per kill, and the label shows that amount; with 5 kills "+22".
		PlayerPref.TotalDoller = PlayerPref.TotalDoller + 12 + PlayerPref.KillEnemy * 2;
		GPGameCompleted.TxtCash.text = "+" + (12 + PlayerPref.KillEnemy * 2);
		PlayerPrefs.SetInt ("TotalDoller", PlayerPref.TotalDoller);
		Time.timeScale = 0;
		
		// Counts wins and shows a popup on every second win; once the libao_shouchong key exists
		// the counter is held at 0, so the popup no longer appears.
		int gameCount = PlayerPrefs.GetInt ("gameWinCount", 0);
		gameCount += 1;		
		if (PlayerPrefs.HasKey ("libao_shouchong")) {
			gameCount = 0;
		}
		if (gameCount >= 2) {
			gameCount = 0;
			
			// The popup's callback sets timeScale back to 1 while the end screen is frozen.
			LibaoManager._libaoManager.show_shouchonglibao (() => { //弹出礼包
				Time.timeScale = 1;
			}, null);
		}
		PlayerPrefs.SetInt ("gameWinCount", gameCount);
	}
	public void ShowADS ()
	{
	}
	/// <summary>
	/// Refreshes the cash and grenade labels from the in-memory PlayerPref values.
	/// </summary>
	public void Reset ()
	{
		GPMain.TxtCash.text = PlayerPref.TotalDoller.ToString();
		GPMain.TxtGarnade.text = PlayerPref.TotalGrenade.ToString();
	}
	public void CrossHairColer_red()
    {
    	if (GPMain.crossHair1.GetComponent<Image>().color != Color.red)
        {
            GPMain.crossHair1.GetComponent<Image>().color = Color.red;
        }
        GPMain.crossHair1.GetComponent<Image>().color = Color.red;
        }

    public void CrossHairColer_white()
    {
        GPMain.crossHair1.GetComponent<Image>().color = Color.white;
        if (GPMain.crossHair1.GetComponent<Image>().color != Color.white)
        {
            GPMain.crossHair1.GetComponent<Image>().color = Color.white;
        }
    }

    public void CrossHairHide ()
	{
		GPMain.crossHair1.SetActive (false);
	}
	public void CrossHairShow()
	{
		GPMain.crossHair1.SetActive (true);
	}

	/// <summary>
	/// Hides the touch controls and crosshairs and sets the slider and Fov to 25. After a quarter
	/// second the coroutine moves the current gun to layer 22 and shows the scope image.
	/// </summary>
	public void Zoom_in1()
	{
		GPZoom.MainMenu.SetActive(false);
		GPZoom.Jump.SetActive(false);
		GPZoom.garnade.SetActive(false);
		GPZoom.Gun.SetActive(false);
		GPZoom.MoveInput.SetActive(false);
		
		
		StartCoroutine(SetLayerOnAll(22, .25f));
		
		// Setting the slider value also fires its onValueChanged listener, so ValueChangeCheck
		// runs as well.
		GPZoom.ZoomSlider.value = 25;
		PlayerPref.Fov = (int)GPZoom.ZoomSlider.value;
		
		GPMain.crossHair1.GetComponent<Image>().enabled = false;
		GPMain.crossCentre.GetComponent<Image>().enabled = false;
		CrossHairHide ();
		
		PlayerPref.IsZoom = true;
	}
	
	/// <summary>
	/// Reverses Zoom_in1: it brings back the controls, returns the gun to layer 8 with no delay and
	/// sets the weapon camera's field of view back to 90.
	/// </summary>
	public void Zoom_out()
	{
		PlayerPref.IsZoom = false;
		GPZoom.Zoomimage.SetActive(false);
		
		GPZoom.MainMenu.SetActive(true);
		GPZoom.Jump.SetActive(true);
		GPZoom.garnade.SetActive(true);
		GPZoom.Gun.SetActive(true);
		GPZoom.MoveInput.SetActive(true);
		
		StartCoroutine(SetLayerOnAll(8, 0f));
		GPZoom.WeaponCamera.fieldOfView = 90;
		GPMain.crossHair1.GetComponent<Image>().enabled = true;
		GPMain.crossCentre.GetComponent<Image>().enabled = true;
		CrossHairHide ();
	}
	
   /// <summary>
   /// GetComponentsInChildren(true) includes inactive children and the root itself, so the whole
   /// gun hierarchy in PlayerPref.CurrentGun changes layer.
   /// </summary>
   IEnumerator SetLayerOnAll(int layer, float delay)
    {
    	yield return new WaitForSeconds(delay);
    	GameObject obj = PlayerPref.CurrentGun;
    	CrossHairHide();
		obj.layer = layer;
		foreach(Transform child in obj.GetComponentsInChildren<Transform>(true))
		{
			child.gameObject.layer = layer;
		}
        if (layer == 22)
        	GPZoom.Zoomimage.SetActive(true);
    }
    
	/// <summary>
	/// Shows bulletleft/amo, for example "12/60".
	/// </summary>
	public void Amo (int amo , int bulletleft)
	{
		GPMain.TxtBulletLeft.text = bulletleft + "/" + amo;
	}
	
	/// <summary>
	/// Sets timeScale back to 1 before reloading, because the end screens leave it at 0 and it
	/// carries over into the reloaded scene.
	/// </summary>
	public void Replay ()
	{ 
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevelName);
	}

	/// <summary>
	/// Undoes Pause: unmutes, starts or unpauses the music and resumes time.
	/// </summary>
	public void Resume ()
	{ 
		
		AudioListener.volume =1;
		musiconnoff ();
		
		Time.timeScale = 1;
		PlayerPref.IsGamePause= false;
		
	}
	/// <summary>
	/// Loads the scene at index next. The info arrays start at zero, so mission 3 reads entry 2 for
	/// its task, name and enemy total.
	/// </summary>
	public void NextMission()
	{
		int next = PlayerPref.MissionNo + 1;
		// Raises unlock to next, never lowering a higher saved value.
		if (PlayerPrefs.GetInt ("Total_unlock_levels") <= PlayerPref.MissionNo)
			PlayerPrefs.SetInt ("Total_unlock_levels",(PlayerPref.MissionNo + 1));
		PlayerPref.IsComeFromMenu = true;
		info = GameObject.Find("AllMissionInfo").gameObject.GetComponent<AllMissionInfo>();
		PlayerPref.LevelNo = next;
		PlayerPref.MissionNo = next;
		PlayerPref.MissionTask = info.MissionTask[next-1];
		PlayerPref.MissionName = info.MissionName[next-1];
		PlayerPref.TotalEnemy = info.TotalKillInMission[next-1];
		Debug.Log ("Totalkillenmies==  "+PlayerPref.TotalEnemy);
		Application.LoadLevel (next);
		PlayerPref.IsComeFromMenu = true;
	}
	
	/// <summary>
	/// Goes back to scene 0 after restoring timeScale.
	/// </summary>
	public void Home ()
	{
		Time.timeScale = 1;
		// Adds this run's timer to the total, unless GameCompleted already added it on the win.
		if (!GPGameCompleted.Gamecompleted.activeSelf)
			saveTotalTime ();
		Application.LoadLevel (0);
	}
	
	/// <summary>
	/// Calls ADManager, mutes the audio, picks a hint and freezes time; IsGamePause also makes
	/// Update stop.
	/// </summary>
	public void Pause ()
	{
		ADManager._ADManager.chaping(7);
		AudioListener.volume =0;
		GPGamePause.music.Pause();
		
		GPGamePause.hint.text = hints[UnityEngine.Random.Range(0,hints.Length)];

		PlayerPref.IsGamePause= true;

		GameObject pausepanel = GPGamePause.Pause.transform.Find ("Panel").gameObject;
		Time.timeScale = 0;
	}

	/// <summary>
	/// Sets the shop flag on the static PlayerPref, which outlives the scene change that Home
	/// starts.
	/// </summary>
	public void GoShop ()
	{
		Home ();
		
		PlayerPref.isGoWeaponShop = true;
	}

	IEnumerator showGameoverADs(){
		yield return new WaitForSecondsRealtime(1f);
		ShowADS();
	}

	public void setting()
	{
		Time.timeScale = 0;
	}
	public void unsetting()
	{
		Time.timeScale = 1;
	}
	/// <summary>
	/// Level 6 shows the cjjs panel filled by CJJS.setData. Other levels show the loss panel and
	/// pay the same 12 + 2 per kill as a win. Both enable the camera's ColorCorrectionCurves.
	/// </summary>
	public void GameOver ()
	{
		if (PlayerPref.LevelNo == 6) {
			AudioListener.volume =0;

			
			Camera.main.transform.GetComponent<ColorCorrectionCurves>().enabled = true;
			GPGamePause.music.Pause();
			PlayerPref.IsGameOver = true;
			
			GPMain.Menu.SetActive(false);
			GPMain.Minimap.SetActive(false);
			GPMain.FPSMenu.SetActive(false);
			
			Time.timeScale = 0;
			
			cjjs.SetActive(true);
			cjjs.GetComponent<CJJS>().setData();
			
		} else {
			AudioListener.volume =0;
			
			Camera.main.transform.GetComponent<ColorCorrectionCurves>().enabled = true;
			GPGamePause.music.Pause();
			PlayerPref.IsGameOver = true;
			
			GPMain.Menu.SetActive(false);
			GPMain.Minimap.SetActive(false);
			GPMain.FPSMenu.SetActive(false);
			
			GPGameOver.GameOver.SetActive(true);
			GPGameOver.Hint.text = hints[UnityEngine.Random.Range(0,hints.Length)];
			GPGameOver.Quest.text = PlayerPref.TotalQuest.ToString();
			PlayerPref.TotalDoller = PlayerPref.TotalDoller + 12 + PlayerPref.KillEnemy * 2;
			GPGameOver.Cash.text = "+"+(12 + PlayerPref.KillEnemy * 2);
			PlayerPrefs.SetInt ("TotalDoller", PlayerPref.TotalDoller);
			Time.timeScale = 0;
			// Every second loss shows the other popup; unlike the win counter, no saved key turns
			// this one off.
			int gameCount = PlayerPrefs.GetInt ("gameOverCount", 0);
			gameCount += 1;		

			if(gameCount >= 2)
			{		
				gameCount = 0;
				LibaoManager._libaoManager.show_chaozhuanlibao (() => {
					Time.timeScale = 1;
				}, null);				
			}	

			PlayerPrefs.SetInt ("gameOverCount", gameCount);

		}
	}
	public void healthTextanimate(){
		gameObject.GetComponent<ExtraItemADs>().healthfull_in();
	}
	public void magzinefullanimation (){
		gameObject.GetComponent<ExtraItemADs>().Resetmagzine();
	}
	/// <summary>
	/// With music set to 1 the track is started with Play; otherwise UnPause resumes it from where
	/// Pause stopped it.
	/// </summary>
	public void musiconnoff ()
	{
		if (PlayerPrefs.GetInt ("music") == 1) {
			GPGamePause.music.Play ();
		} else {
			GPGamePause.music.UnPause ();
		}
	}
	//For NEnjoying window//////
	IEnumerator EnjoyingWindow_in (){
		
		
		// Waits in real time, so it still runs while timeScale is 0.
		yield return new WaitForSecondsRealtime(2.7f);
		gameObject.GetComponent<ExtraItemADs>().EnjoyingWindwoAnimate_in();
		
	}
	public void EnjoyingWindow_out (){
		gameObject.GetComponent<ExtraItemADs>().EnjoyingWindwoAnimate_out();
	}
	
	
	/// <summary>
	/// Saves IsRate as 1, opens the Play Store page for this app's identifier and hides the rating
	/// window.
	/// </summary>
	public void RateUs(string url)
	{
		PlayerPrefs.SetInt ("IsRate", 1);
		Application.OpenURL ("https://play.google.com/store/apps/details?id="+Application.identifier);
		gameObject.GetComponent<ExtraItemADs>().RateusAnimate_out();
	}

	/// <summary>
	/// Shows guide step guideInd out of three children named "0", "1" and "2", and hides the guide
	/// once guideInd reaches 3. With next true, the step is advanced and saved after the current
	/// step is shown, so the new step appears on the following call.
	/// </summary>
	public void Guide(bool next = false){
		if (guide) {
			int guidenum = 3;
			int guideind = PlayerPrefs.GetInt("guideInd", 0);
			if (guideind >= guidenum) {
				guide.SetActive (false);
			}else if (guideind < guidenum) {
				guide.SetActive (true);
				for (int i=0; i<guidenum; ++i) {
					Transform tran = guide.transform.Find(i+"");
					if(tran){
						if(i==guideind){
							tran.gameObject.SetActive(true);
						}else{
							tran.gameObject.SetActive(false);
						}
					}
				}
				if(next){
					PlayerPrefs.SetInt("guideInd", ++guideind);
					PlayerPrefs.Save();
				}

				// ADManager is called on each call while the guide is still unfinished.
				ADManager._ADManager.chaping(2);
			}
		}
	}

}
