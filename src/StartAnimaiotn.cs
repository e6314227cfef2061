/*
 * Plays the named Animator state on start and, if a Gun is assigned, hides it and shows it again
 * 32 seconds later.
 */
using UnityEngine;

public class StartAnimaiotn : MonoBehaviour {
	
	Animator anim;
	
	public string anim_name;
	public GameObject Gun;
	// Use this for initialization
	void Start () {
		
		anim= gameObject.GetComponent<Animator>();
		anim.Play(anim_name);   
		if(Gun!=null){
			Gun.SetActive(false);
			// Invoke calls gunshow by its name after 32 seconds.
			Invoke("gunshow",32f);
		}
	}

	private void gunshow(){
		Gun.SetActive(true);
	}
	
}
