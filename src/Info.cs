/*
 * Plays an intro sequence: newsd starts the music, slides in the title and skip controls,
 * schedules Missioninfosimple to appear after skiptime seconds and destroys this object one second
 * later; skipinfo cancels only that scheduled reveal.
 */
using UnityEngine;
using UnityEngine.UI;

public class Info : MonoBehaviour {
	public Canvas m_Canvas;
	public GAui title;
	public GAui skip;
	public AudioSource music;
	public GameObject Missioninfosimple;
	public int skiptime=20;
		// Use this for initialization
		void Start () {
		GUIAnimSystem.Instance.SetGraphicRaycasterEnable(m_Canvas, true);

	}
	void Awake() {
		if(enabled) {
			GUIAnimSystem.Instance.m_AutoAnimation=false;
		}
	}
	public void  newsd() {
		
		Invoke("startotherinfo",skiptime);
		music.Play();
		title.MoveIn(GUIAnimSystem.eGUIMove.Self);
		skip.MoveIn();
		Destroy(gameObject,skiptime+1);
	}
	
	public void startotherinfo() {
		Missioninfosimple.SetActive(true);
	}
	public void skipinfo() {
		CancelInvoke("startotherinfo");
	}
}
