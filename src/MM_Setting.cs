/*
 * Drives the settings screen. Each toggle and the sensitivity slider writes its choice to
 * PlayerPrefs and to the static PlayerPref fields, and applies it at once to the child audio
 * sources, the background music or the quality level. Start gathers the audio sources, hooks the
 * listeners, then calls defaultsetting, which seeds defaults on first run and restores every saved
 * value into the controls. Because the listeners are hooked first, restoring a toggle or slider
 * value that differs from its current one also runs its handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class MM_Setting : MonoBehaviour {
	

	public Toggle sound;
	public Toggle music;
	public Toggle quality;
	public Toggle auto_shoot;
	
	
	public Slider sensitivity;


	//-----music------
	
	public AudioSource bbmusic;
		
	public Transform OBSound;
	public Transform[] ObSound_no;

	// Use this for initialization
	void Start () {
		// GetComponentsInChildren also returns OBSound's own Transform, so an AudioSource on
		// OBSound itself is included.
		ObSound_no = OBSound.GetComponentsInChildren<Transform> ();

		sound.onValueChanged.AddListener( value => { Sound(value); });
		music.onValueChanged.AddListener( value => { Music(value); });
		quality.onValueChanged.AddListener( value => { Quality(value); });
		auto_shoot.onValueChanged.AddListener( value => { Auto_shoot(value); });

		
		sensitivity.onValueChanged.AddListener( a => { ValueChangeCheck(); });

		defaultsetting ();
	}



	/// <summary>
	/// Saved under the key "sensivity", the same spelling that defaultsetting reads back.
	/// </summary>
	void ValueChangeCheck () {
		PlayerPref.Sensitivity = sensitivity.value;
		PlayerPrefs.SetFloat ("sensivity",PlayerPref.Sensitivity);
	}

	public  void defaultsetting () 
    {
		

		// Only the "sound" key is checked. On first run all five settings are written together,
		// each turned on, with sensitivity 1.
		if (!PlayerPrefs.HasKey ("sound")) 
		{
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.SetInt ("music", 1);
			PlayerPrefs.SetInt ("autoshoot", 1);
			PlayerPrefs.SetInt ("lowquality", 1);
			PlayerPrefs.SetFloat ("sensivity",1);
			
		}

		
		//------sound setting-----
		
		//if 1 have sound on
		
		if (PlayerPrefs.GetInt ("sound") == 1) 
		{
			PlayerPref.IsSoundOn=true;
			sound.isOn=true;
			// A toggle's Background image is hidden while the toggle is on and shown while it is
			// off.
			sound.gameObject.transform.Find("Background").GetComponent<Image>().enabled=false;

			foreach (Transform soundobject in ObSound_no)
			{
				if(soundobject.GetComponent<AudioSource>())
					soundobject.GetComponent<AudioSource>().volume=1f;
				// This check runs after the volume was set to 1, so an object named Fire ends at
				// 0.1.
				if(soundobject.name=="Fire"&&soundobject.GetComponent<AudioSource>())
					soundobject.GetComponent<AudioSource>().volume=.1f;
				
				
			}
			
		} 
		else 
		{
			PlayerPref.IsSoundOn=false;
			sound.isOn=false;
			
			foreach (Transform soundobject in ObSound_no)
			{
				if(soundobject.GetComponent<AudioSource>())
					soundobject.GetComponent<AudioSource>().volume=0f;
				
				
			}
			
		}
		
		
		//-------- music setting------
		
		//if 1 have music on
		
		if (PlayerPrefs.GetInt ("music") == 1) 
		{
			PlayerPref.IsMusicOn=true;
			music.isOn=true;

			music.gameObject.transform.Find("Background").GetComponent<Image>().enabled=false;
			
			bbmusic.Play();
			
			
		} 
		else 
		{
			PlayerPref.IsMusicOn=false;
			music.isOn=false;

			
			bbmusic.Stop();
		}
		
		
		
		
		//-------setting auto shoot-------
		
		if (PlayerPrefs.GetInt ("autoshoot") == 1) 
		{
			PlayerPref.AutoFire=true;
			auto_shoot.isOn=true;

			auto_shoot.gameObject.transform.Find("Background").GetComponent<Image>().enabled=false;
		}  
		else 
		{
			PlayerPref.AutoFire=false;
			auto_shoot.isOn=false;

		}
		
		
		//---set quality key---
		
		
		if (PlayerPrefs.GetInt ("lowquality") == 1) 
		{
			PlayerPref.IsQualityLow=true;
			quality.isOn=true;
			
			quality.gameObject.transform.Find("Background").GetComponent<Image>().enabled=false;

			// Levels 3 and 4 are indexes into the project's Quality Settings list; the low-quality
			// flag selects 3.
			QualitySettings.SetQualityLevel(3);
		} 
		else 
		{
			QualitySettings.SetQualityLevel(4);
			PlayerPref.IsQualityLow=false;
			quality.isOn=false;

		}

		
		
		
		//---set sensitivity key---
		
		PlayerPref.Sensitivity = PlayerPrefs.GetFloat("sensivity");
		// Assigning the slider value raises onValueChanged if the value differs, and
		// ValueChangeCheck then stores the same value again.
		sensitivity.value = PlayerPref.Sensitivity;


	}



	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	
	
	
	
	//audio sound on or off
	
	void Sound (bool value) 
    {
		// Turning sound on sets every collected AudioSource to full volume except Fire, which gets
		// 0.1. Turning it off silences all of them, including Fire.
		if (value) {
            sound.gameObject.transform.Find("Background").GetComponent<Image>().enabled=false;
			PlayerPref.IsSoundOn=true;
			PlayerPrefs.SetInt("sound",1); 
			
			foreach (Transform soundobject in ObSound_no)
			{
				if(soundobject.GetComponent<AudioSource>())
					soundobject.GetComponent<AudioSource>().volume=1f;
				
				if(soundobject.name=="Fire"&&soundobject.GetComponent<AudioSource>())
					soundobject.GetComponent<AudioSource>().volume=.1f;
				
			}
			
		} 
		else {
            sound.gameObject.transform.Find("Background").GetComponent<Image>().enabled=true;
			PlayerPref.IsSoundOn=false;
			PlayerPrefs.SetInt("sound",0);
			
			foreach (Transform soundobject in ObSound_no)
			{
				if(soundobject.GetComponent<AudioSource>())
					soundobject.GetComponent<AudioSource>().volume=0f;                

			}
		}
	}
	
	
	// music on or off
	
	void Music  (bool value) {
        if (value) {
            music.gameObject.transform.Find("Background").GetComponent<Image>().enabled = false;
			PlayerPref.IsMusicOn=true;
			PlayerPrefs.SetInt("music",1); 

			
			// UnPause resumes the music if Pause was called earlier; Play starts it if it is
			// stopped.
			bbmusic.UnPause();
			if(!bbmusic.isPlaying)
			{
				bbmusic.Play();
			}
		}
		else {
            music.gameObject.transform.Find("Background").GetComponent<Image>().enabled=true;
			PlayerPref.IsMusicOn=false;
			PlayerPrefs.SetInt("music",0);
			// Pause keeps the playback position, so turning music back on resumes it through
			// UnPause. defaultsetting uses Stop instead, so music restored as off starts from the
			// beginning when it is turned on.
			bbmusic.Pause();

			
		}
		
		
	}
	
	
	
	
	//quality change
	
	void Quality (bool value) {
		
		
		// Each handler saves its key as 1 or 0 and also updates the PlayerPref field, so the
		// choice survives restarts and is available at once.
		if (value) {
            quality.gameObject.transform.Find("Background").GetComponent<Image>().enabled=false;
			PlayerPref.IsQualityLow=true;
			PlayerPrefs.SetInt("lowquality",1);
			QualitySettings.SetQualityLevel(3);
		}
		else {
            quality.gameObject.transform.Find("Background").GetComponent<Image>().enabled=true;
			PlayerPref.IsQualityLow=false;
			PlayerPrefs.SetInt("lowquality",0);
			QualitySettings.SetQualityLevel(4);
		}
		
		
	}
	
	
	/// <summary>
	/// Unlike the other handlers, this one applies nothing directly and only records the choice.
	/// </summary>
	void Auto_shoot(bool value) {
		
		if (value) {
            auto_shoot.gameObject.transform.Find("Background").GetComponent<Image>().enabled=false;
			PlayerPref.AutoFire=true;
			PlayerPrefs.SetInt("autoshoot",1); 
		}
		else {
            auto_shoot.gameObject.transform.Find("Background").GetComponent<Image>().enabled=true;
			PlayerPref.AutoFire=false;
			PlayerPrefs.SetInt("autoshoot",0);
			
		}
			
	}

}
