using UnityEngine;

public class MineLight : MonoBehaviour {
	
	/// <summary>
	/// The renderer whose material gets its "_InnerColorPower" value pulsed.
	/// </summary>
	Renderer rend; 
	Transform  Target;
	ExtraItemADs Ob_ExtraItemADs;
	float playerDistance;
	
	// Use this for initialization
	void Start () {
		
		rend = GetComponent<Renderer> ().GetComponent<Renderer>();
		Debug.Log("pack id   =   "+Application.identifier);
		increasingPower();
	
		// Target stays unset if no "FPS Player" object exists at start; Update then does nothing.
		if (GameObject.Find("FPS Player")) {  
			
			Target= GameObject.Find("FPS Player").transform;
			
			
		}
		// The GP_Manager lookup happens only while PlayerPref.is_apply_change is set; otherwise
		// Ob_ExtraItemADs stays null and the warning call is skipped.
		if (PlayerPref.is_apply_change) {
			Ob_ExtraItemADs = GameObject.Find ("GP_Manager").GetComponent<ExtraItemADs> ();
		}
	}
	
	void colorUpdate(float t){
		rend.material.SetFloat("_InnerColorPower", t);
	}
	/// <summary>
	/// Raises the power from 0.25 to 1.0 over 0.35 s and then hands over to decreasingPower;
	/// together the two make an endless 0.7 s pulse.
	/// </summary>
	void  increasingPower()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",0.25f,"to",1.0f,"time",0.35f,"easetype",iTween.EaseType.linear,"onupdate","colorUpdate","oncomplete","decreasingPower"));
	}
	void  decreasingPower()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",1.0f,"to",0.25f,"time",0.35f,"easetype",iTween.EaseType.linear,"onupdate","colorUpdate","oncomplete","increasingPower"));
	}
	
	// Update is called once per frame
	void Update () {
		if (!Target)
			return;
		playerDistance=Vector3.Distance(Target.transform.position,transform.position);
		
		// The flag is shared and static, so the first mine within 9 units warns once for every
		// mine in the scene until something clears it.
		if(!PlayerPref.isMinesTextShow && playerDistance<=9){
			if(Ob_ExtraItemADs!=null){
				Ob_ExtraItemADs.MinesNearby_in();
			}
			
			PlayerPref.isMinesTextShow=true;
			
			
		}
	}
	
}
