/*
 * Types one mission detail line into a UI Text, one character per letterDelay. The line is chosen
 * from AllMissionInfo by PlayerPref.MissionNo and by whichever flag is set. Typewriters chain
 * through nextTypewriter: when one finishes, it stops its sound and starts the next. After the
 * last one, a one-second delay turns on FlyingCamera, asks GP_animation to show the target task
 * text and destroys info.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Typewriter : MonoBehaviour {

    public float letterDelay = 0.02f;
	string textToWrite;
	int detailsTypingIndex = 0;
	public Text MissionDetailsTextField;

	 

	public bool doSkip;
	public AudioSource ads;
	public bool doStart;

	public Typewriter nextTypewriter;

	public GameObject info;

	public AllMissionInfo ObAllmissoninfo;

	public bool IsName;
	public bool IsDate;
	public bool IsLocation;
	public bool IsInitialize;

	public GameObject FlyingCamera;

	int counter;

	void Start()
	{
		if (doStart) {
			StartTyping();
		}
	}
	  // Update is called once per frame
	  void Update () {


	  }



	public void StartTyping()
	{
		ads.Play ();

        if(IsName)
        {
			// MissionNo counts from 1, so mission 1 reads index 0. The flags are checked in the
			// order Name, Date, Location, Initialize, and the first one set wins.
			textToWrite = "任务: "+ObAllmissoninfo.MissionName[PlayerPref.MissionNo-1];

        }
        else if(IsDate)
        {
        textToWrite = "日期: "+ObAllmissoninfo.MissionDate[PlayerPref.MissionNo-1];

        }
        else if(IsLocation)
        {
        textToWrite = "位置: "+ObAllmissoninfo.MissionLocation[PlayerPref.MissionNo-1];

        }
        else if(IsInitialize)
        {
        textToWrite = "初始化任务序列……";

        }

        MissionDetailsTextField.text = string.Empty;
		StartCoroutine(typeText());
	}

	IEnumerator typeText()
	{
		Debug.Log ("debug   ");
		int typedLetters=0;
		foreach(char letters in textToWrite.ToCharArray())
		{
			// Setting doSkip ends typing at the next letter. It does not start the next typewriter
			// or stop the sound.
			if (!doSkip) {
				typedLetters++;
					MissionDetailsTextField.text += letters;
				// The chain moves on at the last letter, before its delay, so the next typewriter
				// starts during this one's final wait.
				if (typedLetters >= textToWrite.Length) {
					
					Debug.Log ("debug   F");
					ads.Stop ();
	
					if (nextTypewriter != null) {
						nextTypewriter.StartTyping ();
					} else {
						Invoke ("delayf", 1f);
					}
				}
				yield return new WaitForSeconds (letterDelay);



			} else {
				yield break;
			}
		}

		detailsTypingIndex ++;
	}

	public void delayf()
	{
		GameObject gp_manager_ob=GameObject.Find("GP_Manager").gameObject;

        if (FlyingCamera != null)
		{
			FlyingCamera.SetActive(true);
			
		}

        if (gp_manager_ob != null)
        {
			gp_manager_ob.GetComponent<GP_animation>().TargetTaskTextShow();
        }
        Destroy(info.gameObject);
	}

}
