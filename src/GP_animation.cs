/*
 * Shows the mission target text and extra-task messages as GAui panels, each hiding itself ten
 * seconds after it appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class GP_animation : MonoBehaviour {
    public Canvas m_Canvas;
    public GAui TargetTask;
    public GAui ExtraTaskComplete;
    public Text TxtTargetTask;
    public Text TxtExtraTaskComple;
	/// <summary>
	/// Puts the mission task into the label before any show call. Auto animation is turned off so
	/// panels move only on request.
	/// </summary>
	void Awake () 
    {
        TxtTargetTask.text = PlayerPref.MissionTask.ToString();
        if (this.enabled == true)
        {
            GUIAnimSystem.Instance.m_AutoAnimation = false;
        }
	}

    public void TargetTaskTextShow() 
    {
        TargetTask.MoveIn();
        
        Invoke("TargetTaskTextHide",10.0f);


    }

    public void TargetTaskTextHide()
    {
        TargetTask.MoveOut();
    }
    /// <summary>
    /// Puts the given message into the label, slides the panel in and hides it after ten scaled
    /// seconds.
    /// </summary>
    public void ExtraTaskCompleteShow(String Task) {
        TxtExtraTaskComple.text = Task;
        ExtraTaskComplete.MoveIn();
        Invoke("ExtraTaskCompleteHide", 10.0f);
    }
    public void ExtraTaskCompleteHide()
    {
        ExtraTaskComplete.MoveOut();
    }
}
