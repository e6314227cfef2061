using UnityEngine;

public class TimeManager : MonoBehaviour 
{
	public float slowdownFactor = 0.05f;
	public float slowdownLength = 2f;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Eases time back to 1 over slowdownLength real seconds; a pause (0) is left as it is.
		if (Time.timeScale > 0 && Time.timeScale < 1) {
			Time.timeScale = Mathf.Clamp (Time.timeScale + (1f / slowdownLength) * Time.unscaledDeltaTime, 0f, 1f);
			Time.fixedDeltaTime = Time.timeScale * 0.02f;
		}
	}

    public void DoSlowmotion()
	{
		Time.timeScale = slowdownFactor;
		// Scales the physics step with time: 0.05 × 0.02 = 0.001 s.
		Time.fixedDeltaTime = Time.timeScale * 0.02f;
	}
}
