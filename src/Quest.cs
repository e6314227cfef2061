/*
 * Builds the quest panel from cumulative stats saved in PlayerPrefs. Start writes a text for each
 * of 100 quest slots and works out each unfinished slot's progress percentage, which it caches in
 * PlayerPrefs. It then pairs the child objects named "quest1 (n)" with slots, sorts the slots by
 * progress and fills each row. A Claim button calls claimQuest, which marks the slot done and adds
 * its medals. It then calls resetQuest, which rebuilds and re-sorts the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;


/// <summary>
/// One quest row. No is the slot index used for QuestTask, medal and the
/// "TaskCompleted"/"Temp_percentage =" keys.
/// </summary>
public class QuestItem{
	public int No { get; set;}
	public int Percentage { get; set;}
	public int Original_Percentage { get; set;}
	public int medal { get; set;}
	public string Task { get; set;}
}
public class Quest : MonoBehaviour {

	public List<QuestItem> items = new List<QuestItem>();
	public List<GameObject> quest = new List<GameObject>();
	public List<Text> TxtTarget = new List<Text>();
	public int[] Percentage_accievemetn;
	public int[] medal;
	public string[] QuestTask;
	/// <summary>
	/// Set in the Inspector. Start reads indexes up to 99, so it needs at least 100 entries, and a
	/// value of 0 gives that quest 0%.
	/// </summary>
	public int[] Target;

	List<int> percentage_acievement = new List<int>();
	public bool isRestData = true;
	/// <summary>
	/// Counts matched quest children and doubles as the slot index of the next child, so child
	/// "quest1 (1)" is slot 0.
	/// </summary>
	private int totalquest;
	public Text TextTotalQuest;

	// Use this for initialization
	void Start () {

		// A slot's category is its last digit, i % 10. Digits 5, 6 and 7 are shared, with slots
		// below 50 using one weapon and slots 50 and up another, e.g. 25 shotgun, 65 M4.
		QuestTask=new string[100];
		//-------------------battle_mission_accievemet---------------------
		QuestTask[0]  = "击败 "+Target[0]+"个 敌人";
		QuestTask[10] = "击败 "+Target[10]+"个 敌人";
		QuestTask[20] = "击败 "+Target[20]+"个 敌人";
		QuestTask[30] = "击败 "+Target[30]+"个 敌人";
		QuestTask[40] = "击败 "+Target[40]+"个 敌人";
		QuestTask[50] = "击败 "+Target[50]+"个 敌人";
		QuestTask[60] = "击败 "+Target[60]+"个 敌人";
		QuestTask[70] = "击败 "+Target[70]+"个 敌人";
		QuestTask[80] = "击败 "+Target[80]+"个 敌人";
		QuestTask[90] = "击败 "+Target[90]+"个 敌人";
		//------------------result_time_accievemet---------------------
		QuestTask[1]  = "累计游戏  "+Target[1]+"(分钟)";
		QuestTask[11] = "累计游戏  "+Target[11]+"(分钟)";
		QuestTask[21] = "累计游戏  "+Target[21]+"(分钟)";
		QuestTask[31] = "累计游戏  "+Target[31]+"(分钟)";
		QuestTask[41] = "累计游戏  "+Target[41]+"(分钟)";
		QuestTask[51] = "累计游戏  "+Target[51]+"(分钟)";
		QuestTask[61] = "累计游戏  "+Target[61]+"(分钟)";
		QuestTask[71] = "累计游戏  "+Target[71]+"(分钟)";
		QuestTask[81] = "累计游戏  "+Target[81]+"(分钟)";
		QuestTask[91] = "累计游戏  "+Target[91]+"(分钟)";
		//-------------------result_mission_accievemet---------------------
		QuestTask[2]  = "完成任务 1";
		QuestTask[12] = "完成任务 2";
		QuestTask[22] = "完成任务 3";
		QuestTask[32] = "完成任务 4";
		QuestTask[42] = "完成任务 5";
		QuestTask[52] = "完成任务 6";
		QuestTask[62] = "完成任务 7";
		QuestTask[72] = "完成任务 8";
		QuestTask[82] = "完成任务 9";
		QuestTask[92] = "完成任务 10";
		//------------------Head Shoot---------------------
		QuestTask[3]  = Target[3]+"次 暴击";
		QuestTask[13] = Target[13]+"次 暴击";
		QuestTask[23] = Target[23]+"次 暴击";
		QuestTask[33] = Target[33]+"次 暴击";
		QuestTask[43] = Target[43]+"次 暴击";
		QuestTask[53] = Target[53]+"次 暴击";
		QuestTask[63] = Target[63]+"次 暴击";
		QuestTask[73] = Target[73]+"次 暴击";
		QuestTask[83] = Target[83]+"次 暴击";
		QuestTask[93] = Target[93]+"次 暴击";
		//------------------Sniper---------------------
		QuestTask[4]  ="狙击枪击败 ["+Target[4]+"]个 敌人";
		QuestTask[14] ="狙击枪击败 ["+Target[14]+"]个 敌人";
		QuestTask[24] ="狙击枪击败 ["+Target[24]+"]个 敌人";
		QuestTask[34] ="狙击枪击败 ["+Target[34]+"]个 敌人";
		QuestTask[44] ="狙击枪击败 ["+Target[44]+"]个 敌人";
		QuestTask[54] ="狙击枪击败 ["+Target[54]+"]个 敌人";
		QuestTask[64] ="狙击枪击败 ["+Target[64]+"]个 敌人";
		QuestTask[74] ="狙击枪击败 ["+Target[74]+"]个 敌人";
		QuestTask[84] ="狙击枪击败 ["+Target[84]+"]个 敌人";
		QuestTask[94] ="狙击枪击败 ["+Target[94]+"]个 敌人";
		//------------------Shotgun---------------------
		QuestTask[5]  ="散弹枪击败 ["+Target[5]+"]个 敌人";
		QuestTask[15] ="散弹枪击败 ["+Target[15]+"]个 敌人";
		QuestTask[25] ="散弹枪击败 ["+Target[25]+"]个 敌人";
		QuestTask[35] ="散弹枪击败 ["+Target[35]+"]个 敌人";
		QuestTask[45] ="散弹枪击败 ["+Target[45]+"]个 敌人";
		
		//------------------M4---------------------
		QuestTask[55] ="M4击败 ["+Target[55]+"]个 敌人";
		QuestTask[65] ="M4击败 ["+Target[65]+"]个 敌人";
		QuestTask[75] ="M4击败 ["+Target[75]+"]个 敌人";
		QuestTask[85] ="M4击败 ["+Target[85]+"]个 敌人";
		QuestTask[95] ="M4击败 ["+Target[95]+"]个 敌人";
		//------------------Akey---------------------
		QuestTask[6]  ="AK-47击败 ["+Target[6]+"]个 敌人";
		QuestTask[16] ="AK-47击败 ["+Target[16]+"]个 敌人";
		QuestTask[26] ="AK-47击败 ["+Target[26]+"]个 敌人";
		QuestTask[36] ="AK-47击败 ["+Target[36]+"]个 敌人";
		QuestTask[46] ="AK-47击败 ["+Target[46]+"]个 敌人";
		//--------------------M9---------------------
		QuestTask[56] ="M9击败 ["+Target[56]+"]个 敌人";
		QuestTask[66] ="M9击败 ["+Target[66]+"]个 敌人";
		QuestTask[76] ="M9击败 ["+Target[76]+"]个 敌人";
		QuestTask[86] ="M9击败 ["+Target[86]+"]个 敌人";
		QuestTask[96] ="M9击败 ["+Target[96]+"]个 敌人";
		//--------------------MP5---------------
		QuestTask[7]  ="MP5击败 ["+Target[7]+"]个 敌人";
		QuestTask[17] ="MP5击败 ["+Target[17]+"]个 敌人";
		QuestTask[27] ="MP5击败 ["+Target[27]+"]个 敌人";
		QuestTask[37] ="MP5击败 ["+Target[37]+"]个 敌人";
		QuestTask[47] ="MP5击败 ["+Target[47]+"]个 敌人";
		//------------------FNP-90---------------
		QuestTask[57] ="FNP-90击败 ["+Target[57]+"]个 敌人";
		QuestTask[67] ="FNP-90击败 ["+Target[67]+"]个 敌人";
		QuestTask[77] ="FNP-90击败["+Target[77]+"]个 敌人";
		QuestTask[87] ="FNP-90击败 ["+Target[87]+"]个 敌人";
		QuestTask[97] ="FNP-90击败 ["+Target[97]+"]个 敌人";
		//--------------------Re_Battle---------------------
		QuestTask[8]  = "完成任务 11";
		QuestTask[18] = "完成任务 12";
		QuestTask[28] = "完成任务 13";
		QuestTask[38] = "完成任务 14";
		QuestTask[48] = "完成任务 15";
		QuestTask[58] = "完成任务 16";
		QuestTask[68] = "完成任务 17";
		QuestTask[78] = "完成任务 18";
		QuestTask[88] = "完成任务 19";
		QuestTask[98] = "完成任务 20";
		//-------------------distance---------------------
		QuestTask[9]  = "射击距离 "+Target[9]+"(米)";
		QuestTask[19] = "射击距离 "+Target[19]+"(米)";
		QuestTask[29] = "射击距离 "+Target[29]+"(米)";
		QuestTask[39] = "射击距离 "+Target[39]+"(米)";
		QuestTask[49] = "射击距离 "+Target[49]+"(米)";
		QuestTask[59] = "射击距离 "+Target[59]+"(米)";
		QuestTask[69] = "射击距离 "+Target[69]+"(米)";
		QuestTask[79] = "射击距离 "+Target[79]+"(米)";
		QuestTask[89] = "射击距离 "+Target[89]+"(米)";
		QuestTask[99] = "射击距离 "+Target[99]+"(米)";

		// Scales the Inspector medal values by ten in place, e.g. 5 becomes 50. The scaled value
		// is shown as "+50" and is added on claim.
		for(int i=0;i<medal.Length;i++){
			medal[i]=medal[i]*10;
		}

		// Cumulative totals saved elsewhere; a key that was never written reads as 0.
		int Battle_mission_accievemet=PlayerPrefs.GetInt ("Total Enemies Kills In All Missions");
		int HeadShot=PlayerPrefs.GetInt ("Total HeadShot");
		float total_time_played=PlayerPrefs.GetFloat ("Total Time Played");
		int Sniper =PlayerPrefs.GetInt ("Total Enemies Kills By Weapon Sniper");
		int M4 =PlayerPrefs.GetInt ("Total Enemies Kills By Weapon M4");
		int Akey =PlayerPrefs.GetInt ("Total Enemies Kills By Weapon AK47");
		int ShutGun =PlayerPrefs.GetInt ("Total Enemies Kills By Weapon Shotgun");
		int M9 =PlayerPrefs.GetInt ("Total Enemies Kills By Weapon M1911");
		int MP5 =PlayerPrefs.GetInt ("Total Enemies Kills By Weapon MP5");
		int FNP =PlayerPrefs.GetInt ("Total Enemies Kills By Weapon FNP");
		int Distance =PlayerPrefs.GetInt ("Total Distance Shot");

		//TotalTimePlayed
		float total_time_played_interval=Mathf.Floor(total_time_played/60);
		int calculate_percentage;
		//------Divide percentage-----

		for (int i=0;i<QuestTask.Length;i++) {

			if(i==0||i==10||i==20||i==30||i==40||i==50||i==60||i==70||i==80||i==90){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					if(Target[i]!=0){
						calculate_percentage=Battle_mission_accievemet*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					// Only written while the slot is unclaimed, so a claimed slot keeps the last
					// value stored before its claim.
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
				
				
			}

			if(i==1||i==11||i==21||i==31||i==41||i==51||i==61||i==71||i==81||i==91){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					if(Target[i]!=0){
						calculate_percentage=(int)(total_time_played_interval*100/Target[i]);
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);

				}

			}
			if(i==2||i==12||i==22||i==32||i==42||i==52||i==62||i==72||i==82||i==92){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					// Slot i maps to mission i/10+1, e.g. slot 32 reads mission 4. The kill key
					// has no space before the number, but the enemy-count key does.
					int Re_Battle_get=PlayerPrefs.GetInt ("Total Enemies Kill In Mission"+ (i/10+1));
					int target_in_mission=PlayerPrefs.GetInt("Total Enemy In Mission "+ (i/10+1));

					if(target_in_mission!=0){
						calculate_percentage=Re_Battle_get*100/target_in_mission;
						// The clamp caps this kind at 100. If the mission's enemy count is 0,
						// nothing is written and the previously stored value stays.
						calculate_percentage=Mathf.Clamp(calculate_percentage,-10,100);
						PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					}
					


				}


			}
			if(i==8||i==18||i==28||i==38||i==48||i==58||i==68||i==78||i==88||i==98){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					// Same as the mission slots above, shifted by ten, e.g. slot 18 reads mission
					// 12.
					int Re_Battle_get=PlayerPrefs.GetInt ("Total Enemies Kill In Mission"+ (i/10+1+10));
					int target_in_mission=PlayerPrefs.GetInt("Total Enemy In Mission "+ (i/10+1+10));

					if(target_in_mission!=0){
						calculate_percentage=Re_Battle_get*100/target_in_mission;
						calculate_percentage=Mathf.Clamp(calculate_percentage,-10,100);
						PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					}



				}


			}
			if(i==3||i==13||i==23||i==33||i==43||i==53||i==63||i==73||i==83||i==93){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=HeadShot*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
			}
			if(i==4||i==14||i==24||i==34||i==44||i==54||i==64||i==74||i==84||i==94){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=Sniper*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
			}
			// Only the first five slots of these digits use the shotgun count. Slots 55 to 95 are
			// handled by the M4 branch below.
			if(i==5||i==15||i==25||i==35||i==45){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=ShutGun*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}

			}
			if(i==55||i==65||i==75||i==85||i==95){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=M4*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
				
			}
			if(i==6||i==16||i==26||i==36||i==46){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=Akey*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
			}
			if(i==56||i==66||i==76||i==86||i==96){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=M9*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
			}
			if(i==7||i==17||i==27||i==37||i==47){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=MP5*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
			}
			if(i==57||i==67||i==77||i==87||i==97){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=FNP*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
			}
			
			


			if(i==9||i==19||i==29||i==39||i==49||i==59||i==69||i==79||i==89||i==99){
				if(PlayerPrefs.GetInt ("TaskCompleted"+i)==0){
					
					if(Target[i]!=0){
						calculate_percentage=Distance*100/Target[i];
					}else{
						calculate_percentage=0;
					}
					PlayerPrefs.SetInt("Temp_percentage ="+i,calculate_percentage);
					
				}
			}
		}

		//---------------Store percentage value-----------

		totalquest=0;
		PlayerPref.TotalQuest=0;
		
		// Children are matched only in name sequence. A child whose name is not the next expected
		// "quest1 (n)" is skipped and does not advance the count, so a gap stops every later
		// match.
		foreach (Transform gm in transform) {

			if(gm.name=="quest1 ("+(totalquest+1)+")"){

				if(PlayerPrefs.GetInt("TaskCompleted"+totalquest)==0){

					 calculate_percentage=PlayerPrefs.GetInt ("Temp_percentage ="+totalquest);

					if(calculate_percentage>=100){

						PlayerPref.TotalQuest++;
					}


				}else{
					// A claimed slot shows its stored value here, unlike resetQuest, which gives
					// claimed slots -10.
					calculate_percentage=PlayerPrefs.GetInt ("Temp_percentage ="+totalquest);
				}
						
				// quest keeps child order while items is sorted later, so LogItems fills row i
				// with the i-th item after sorting.
				quest.Add(gm.gameObject);


				// medal[totalquest] and QuestTask[totalquest] need an entry for every matched
				// child.
				items.Add (new QuestItem () { No=totalquest, 
											 Percentage =calculate_percentage, 
											 Task =QuestTask[totalquest],
											 medal=medal[totalquest]});
				totalquest++;

			}
		}

			// Highest progress first, so claimable quests come to the top rows.
			items = items.OrderByDescending (w => w.Percentage).ToList ();
			LogItems ("Sorted");


		// Two-digit format, e.g. 3 becomes "03".
		TextTotalQuest.text=PlayerPref.TotalQuest.ToString("00")+string.Empty;
		
	}
	
	/// <summary>
	/// Rebuilds the rows after a claim. It reads the cached percentages instead of recomputing
	/// them, and leaves PlayerPref.TotalQuest to claimQuest's decrement.
	/// </summary>
	public void resetQuest()
	{
		
		items.RemoveRange(0,items.Count);
		quest.Clear();

		totalquest=0;
		
		int calculate_percentage;
		foreach (Transform gm in transform) {
			
			if(gm.name=="quest1 ("+(totalquest+1)+")"){
				if(PlayerPrefs.GetInt("TaskCompleted"+totalquest)==0){
					 calculate_percentage=PlayerPrefs.GetInt ("Temp_percentage ="+totalquest);

				}else{
					// -10 sorts claimed quests to the bottom and sends them to the completed
					// branch of LogItems.
					calculate_percentage=-10;
				}
				
				quest.Add(gm.gameObject);

				items.Add (new QuestItem () { No=totalquest, 
					Percentage =calculate_percentage, 
					Task =QuestTask[totalquest],
					medal=medal[totalquest]});
				totalquest++;
				
				}
			}
			items = items.OrderByDescending (w => w.Percentage).ToList ();
			LogItems ("Sorted");
			
		 
		
		TextTotalQuest.text=PlayerPref.TotalQuest.ToString("00")+string.Empty;
		
		}
	/// <summary>
	/// A Claim button passes itself: marks quest No completed, adds Price to the saved medals.
	/// </summary>
	public void claimQuest(GameObject claim)
	{
		// No and Price are the slot index and medal amount that LogItems stored on this row's
		// Claim sliders. A Unity Slider clamps its value to its min and max, so those ranges must
		// cover them.
		int no=(int)claim.transform.Find("No").GetComponent<Slider>().value;
		PlayerPrefs.SetInt("TaskCompleted"+no,1);
		// The reward is added to the saved total, not to the static field, so the saved value is
		// the one that counts.
		PlayerPref.TotalMedal=PlayerPrefs.GetInt("TotalMedal")+(int)claim.transform.Find("Price").GetComponent<Slider>().value;
		PlayerPrefs.SetInt("TotalMedal",PlayerPref.TotalMedal);
		// Kept in step by hand because resetQuest does not recount claimable quests.
		PlayerPref.TotalQuest--;
		resetQuest();
	}
	/// <summary>
	/// Resets each row's children to the in-progress state, fills in its texts and slider values,
	/// and then picks one of three states by percentage.
	/// </summary>
	private void LogItems(string title)
	{
		for (int i = 0; i < items.Count; i++) {
			
			quest[i].gameObject.transform.Find("slider_percentage").gameObject.SetActive(true);
			quest[i].gameObject.transform.Find("Txt_percent").gameObject.SetActive(true);
			quest[i].gameObject.transform.Find("Completed").gameObject.SetActive(false);
			quest[i].gameObject.transform.Find("GOOD").gameObject.SetActive(false);
			quest[i].gameObject.transform.Find("Text_medal").gameObject.SetActive(true);
			quest[i].gameObject.transform.Find("Claim").gameObject.SetActive(false);
			
			// Display is capped, e.g. 150 shows "100%".
			quest[i].gameObject.transform.Find("Txt_percent").GetComponent<Text>().text=(items[i].Percentage>100?100:items[i].Percentage)+"%";
			quest[i].gameObject.transform.Find("Text_medal").GetComponent<Text>().text="+"+items[i].medal;
			
			quest[i].gameObject.transform.Find("Claim").Find("No").GetComponent<Slider>().value=items[i].No;
			quest[i].gameObject.transform.Find("Claim").Find("Price").GetComponent<Slider>().value=items[i].medal;
			
			quest[i].gameObject.transform.Find("slider_percentage").GetComponent<Slider>().value=items[i].Percentage;
			
			quest[i].gameObject.transform.Find("Task").GetComponent<Text>().text=items[i].Task;
			
			
			// 100 or more shows Claim, 0 to 99 stays in progress, and a negative value (claimed)
			// shows as completed.
			if(items[i].Percentage>=100){
				quest[i].gameObject.transform.Find("Claim").gameObject.SetActive(true);
				
				
			}else if(items[i].Percentage>=0){
			
				quest[i].gameObject.transform.Find("Completed").gameObject.SetActive(false);
				quest[i].gameObject.transform.Find("slider_percentage").gameObject.SetActive(true);
				quest[i].gameObject.transform.Find("Txt_percent").gameObject.SetActive(true);
			
			}else{

				// Overrides the -10 so a claimed quest shows a full bar and 100%.
				quest[i].gameObject.transform.Find("Txt_percent").GetComponent<Text>().text="100%";
				quest[i].gameObject.transform.Find("slider_percentage").GetComponent<Slider>().value=100;


				quest[i].gameObject.transform.Find("Completed").gameObject.SetActive(true);
				quest[i].gameObject.transform.Find("GOOD").gameObject.SetActive(true);
				quest[i].gameObject.transform.Find("Text_medal").gameObject.SetActive(false);
				
			}
		}
	}

}
