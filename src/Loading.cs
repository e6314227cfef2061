/*
 * Starts an asynchronous scene load from the menu. loadCJ or LoadLevel first write the mission
 * data and the progress slider into static PlayerPref fields and set is_open_scene, then run
 * LoadScene. Update then copies the load progress into that slider each frame until the scene
 * changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	AsyncOperation async;



	bool is_open_scene;



	public AllMissionInfo info;



	public Slider loadingSlider;

	// Use this for initialization
	void Start () {

		is_open_scene = false;

		

	}
	
	// Update is called once per frame
	void Update () {
		// All three checks are needed: before a load starts, async is null and the slider may not
		// be assigned yet.
		if (is_open_scene && PlayerPref.Menu_Loading && async != null) {
			PlayerPref.Menu_Loading.value = async.progress;
		}


		
	}


	IEnumerator LoadScene (int levelname) {
		
			yield return new WaitForSeconds (.1f);
		
			
			async = Application.LoadLevelAsync (levelname);
		
			yield return async;
			
		
	}




	public void loadCJ()
	{
		
		PlayerPref.LevelNo = 6;
		PlayerPref.MissionNo = 6;
		PlayerPref.Menu_Loading = loadingSlider;
		PlayerPref.MissionTask = "杀死所有敌人";
		PlayerPref.MissionName = "大吉大利 今晚吃鸡";
		PlayerPref.TotalEnemy = 100;
		is_open_scene =  true;
		StartCoroutine(LoadScene(6)); 
		
		PlayerPref.IsComeFromMenu = true;
	    
	}


	public void LoadLevel (int levelname) {



		StartCoroutine (loadLevelStart(levelname)); 

	}


	public  IEnumerator loadLevelStart (int levelname)
	{
		

		PlayerPref.LevelNo = levelname;
		PlayerPref.MissionNo = levelname;
		PlayerPref.Menu_Loading=loadingSlider;
		
		// Mission arrays are zero-based while level numbers start at 1, so level 3 reads index 2.
		PlayerPref.MissionTask=info.MissionTask[levelname-1];
		PlayerPref.MissionName=info.MissionName[levelname-1];
		PlayerPref.TotalEnemy=info.TotalKillInMission[levelname-1];



		gameObject.GetComponent<MM_manager> ().OBLevelselection.LoadingSlder [levelname - 1].gameObject.SetActive (true);
			
			
			is_open_scene =  true;
			
			StartCoroutine (LoadScene(levelname)); 
			
			
			PlayerPref.IsComeFromMenu = true;
			
		
		
	yield return new WaitForSeconds (.5f);

	}




}
