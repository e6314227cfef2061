/*
 * Moves the object endlessly up and down by 5 units, 0.25 seconds each way, by chaining two iTween
 * value tweens through their oncomplete callbacks and writing each tweened value into the
 * position's y.
 */
using UnityEngine;

public class MovePointout : MonoBehaviour {
	
	/// <summary>
	/// On start call uptodown function
	/// </summary>
	
	float from_value;
	float to_value;
	
	void Start ()
	{
		uptodown();
	}	
	
	void  updatefunction( float t)
	{
		Vector3 p = transform.position;
		p.y = t;
		transform.position=p;
		
	}
	void  uptodown()
	{
		// Both ends are read from the current y when the tween starts, so each leg moves 5 units
		// from wherever the previous leg stopped.
		from_value=gameObject.transform.position.y;
		to_value=gameObject.transform.position.y-5f;
		iTween.ValueTo(gameObject,iTween.Hash("from",from_value,"to",to_value,"time",0.25f,"onupdate","updatefunction","oncomplete","downtoup"));
	}
	void  downtoup()
	{
		from_value=gameObject.transform.position.y;
		to_value=gameObject.transform.position.y+5f;
		iTween.ValueTo (gameObject,iTween.Hash("from",from_value,"to",to_value,"time",0.25f,"onupdate","updatefunction","oncomplete","uptodown"));
	}
}
