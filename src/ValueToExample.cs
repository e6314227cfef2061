/*
 * A click adds bonus to score and counts the shown number up from the old score over one second,
 * with a sound that stops at the end. Releasing restores the saved colour and scale, then animates
 * in from a yellow tint and a wider scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class ValueToExample : MonoBehaviour 
{
	
	public int score;
	
	public Color initialColor;
	
	public Vector3 initialScale;
	
	public GUIText scoreDisplay;

    public AudioSource ads;

    public int bonus = 15;

	void Awake() 
    {
		initialColor = GetComponent<Renderer>().material.color;
		initialScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);	
	}
	
	

	void OnMouseDown() 
    {
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", score, 
			"to", score + bonus, 
			"time", 1, 
			"onUpdate", "UpdateScoreDisplay", "onComplete", "stop_audio"
		));

		// score rises at once, so a click during a running count restarts it from the higher
		// total. Two quick clicks with bonus 15, starting from 0, end at 30.
		score += bonus;
	}
	
	void OnMouseUp() 
    {
		GetComponent<Renderer>().material.color = initialColor;
		transform.localScale = initialScale;

		iTween.ColorFrom(gameObject, new Color(1f, 1f, 0.1f), 0.3f);
		iTween.ScaleFrom(gameObject, new Vector3(1.5f, initialScale.y,1.5f), 0.5f);
	}
	
	void UpdateScoreDisplay(int newScore) 
    {
		scoreDisplay.text = "最高分: " + newScore.ToString();
        if (!ads.isPlaying)
        {
            ads.Play();
        }
	}

    void stop_audio()
    {
        ads.Stop();
    }
}
