using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu manager: loads the saved cash, medals, grenades and armor, shows the cash and medals,
/// and holds one loading slider per level.
/// </summary>
public class MM_manager : MonoBehaviour {
	[Serializable]
	public class MM_LevelSelection
	{
		public Slider[] LoadingSlder;
	};
	public MM_LevelSelection OBLevelselection;

	public Text TxtCash;
	public Text TxtMedal;

	void Start ()
	{
		PlayerPref.TotalDoller = PlayerPrefs.GetInt ("TotalDoller");
		PlayerPref.TotalMedal = PlayerPrefs.GetInt ("TotalMedal");
		PlayerPref.TotalGrenade = PlayerPrefs.GetInt ("TotalGarnade");
		PlayerPref.TotalArmor = PlayerPrefs.GetInt ("TotalArmor");
		ResetDoler ();
	}

	public void ResetDoler ()
	{
		TxtCash.text = PlayerPref.TotalDoller.ToString ();
		TxtMedal.text = PlayerPref.TotalMedal.ToString ();
	}

	public void ShoptoMenu ()
	{
		ResetDoler ();
	}
}
