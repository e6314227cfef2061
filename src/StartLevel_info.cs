/*
 * On level start, shows the other-level info panel when arriving from the menu. Otherwise it shows
 * the target task text and turns on the flying camera if one is assigned.
 */
using UnityEngine;

public class StartLevel_info : MonoBehaviour {

	public GameObject Level_One_info;
	public GameObject other_level_info;
	public GameObject FlyingCamera; 
	// Use this for initialization
	void Start () {
		Debug.Log("mission no = "+PlayerPref.MissionNo+"  come from menu "+PlayerPref.IsComeFromMenu);
		if (PlayerPref.IsComeFromMenu) {
						other_level_info.SetActive (true);
				} else {
			gameObject.GetComponent<GP_animation>().TargetTaskTextShow();
			if(FlyingCamera){
			FlyingCamera.SetActive(true);
			}
				}

		
		// Cleared here, so later loads in the same session take the else branch until something
		// sets it again.
		PlayerPref.IsComeFromMenu = false;
	}

	private void leveloneinfo()
	{
		Level_One_info.GetComponent<Info>().newsd();
	}

}
