using UnityEngine;


public class RotateGameobject : MonoBehaviour {
	
	
	public int speed=10;
	// Use this for initialization
	void Start () {

		
	}
	

	// Update is called once per frame
	void Update () {

		
		// Spins around the y axis at speed degrees per second, independent of frame rate.
		transform.Rotate(0f, Time.deltaTime*speed, 0f);
		

	}
}
