using UnityEngine;

/// <summary>
/// Mission table set on its object in the scene. Index = mission number - 1.
/// </summary>
public class AllMissionInfo : MonoBehaviour {
	public string[] MissionName;
	public string[] MissionTask;
	public string[] MissionDate;
	public string[] MissionLocation;
	public int[] TotalKillInMission;
}
