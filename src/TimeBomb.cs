/*
 * Runs a timed bomb that the player defuses by looking at it. A countdown of
 * PlayerPref.DefuseBombTime minutes is drawn as mm:ss. While the weapon camera's ray hits the bomb
 * from close by, an iTween value runs down a dashed bar, and looking away stops the tween.
 * Finishing it raises the extra task count, tells GP_Manager, and plays sound and sparks. Two
 * seconds later it shows the defused text.
 */
using UnityEngine;

public class TimeBomb : MonoBehaviour 
{
public TextMesh TxtTimeBump;

public AudioSource AsBombDifuse;

bool IsBombDefused;


Camera mainCamera;
public GameObject SparkEffect;

public GameObject TxtDiffuse;

public TextMesh Bar;

float RemainingTime=5;
float defusetime=6;

float minutes;
float seconds;
float timer;
float timeLeft;

public AudioSource aSource;
float playerDistance;
Transform Target;

void Start () 
{
timer=0;

if (GameObject.Find ("Weapon Camera")) {
	mainCamera = GameObject.Find ("Weapon Camera").gameObject.GetComponent<Camera> ();
}
	
// Target is the camera itself, so playerDistance in Update is measured from the camera.
this.Target = mainCamera.transform;
// The countdown length is read 0.05 seconds after Start. Until then RemainingTime keeps its
// default of 5.
Invoke("settime",0.05f);
}

void settime()
{
RemainingTime=60 * PlayerPref.DefuseBombTime;
}

float vl;


public bl_MiniMapItem MMIcon;
void Update () {

	// timeLeft starts at 0, so the first frame also shows 00:00 before the countdown text takes
	// over.
	if(timeLeft <= 0) {
		TxtTimeBump.text = string.Format("{0:00}:{1:00}", 0, 0);	
	}
	if(IsBombDefused==true)return;
	timer += Time.deltaTime;
	timeLeft=RemainingTime-timer;
	// At zero the countdown holds 00:00 and the bomb can no longer be defused.
	if(timeLeft <= 0) return;

	// Example: timeLeft 125.4 gives minutes 2 and seconds 5, shown as 02:05.
	minutes = Mathf.Floor(timeLeft / 60);
	seconds = Mathf.Floor(timeLeft % 60);

	TxtTimeBump.text = string.Format("{0:00}:{1:00}", minutes, seconds);	

	playerDistance = Vector3.Distance(Target.transform.position, transform.position);

	RaycastHit hit;

		if (mainCamera != null) {
			// The ray, 5 units long, must hit the timeBomb collider, and the camera must also
			// be within 6 units; otherwise a defuse under way stops.
			if (Physics.Raycast (mainCamera.transform.position, mainCamera.transform.forward, out hit, 5f)
				&& hit.collider.tag == "timeBomb" && playerDistance < 6f) { 
					if (!IsStartDefusingBomb) {
						IsStartDefusingBomb = true;

						// Tweens from defusetime down to 1 over half of defusetime seconds, so
						// from the starting 6 it takes 3 seconds. UpdateDefusingBomb writes each
						// value back into defusetime, so a restarted tween resumes from the lower
						// value and also runs shorter.
						iTween.ValueTo (gameObject, iTween.Hash (
					"from", defusetime,
					"to", 1, "time", defusetime * 0.5f, 
					"onupdate", "UpdateDefusingBomb", "oncomplete", "EndDefusingBomb"
				));
					}
			
				} else {

					if (IsStartDefusingBomb) {

						iTween.Stop (gameObject);

						IsStartDefusingBomb = false;

					}
				}
		
		}
	

}
bool IsStartDefusingBomb;
void StartDefusingBomb()
{
	IsStartDefusingBomb = true;
}
void EndDefusingBomb()
{
	PlayerPref.ExtraTask_achivement ++ ;
	
	if(GameObject.Find("GP_Manager").GetComponent<GP_animation>()){

			GameObject.Find("GP_Manager").GetComponent<GP_animation>().ExtraTaskCompleteShow("炸弹扩散  "+PlayerPref.ExtraTask_achivement+"/"+PlayerPref.TotalExtraTask);
	}

		if(GameObject.Find("GP_Manager").GetComponent<GP_manager>())
	{

		GameObject.Find("GP_Manager").GetComponent<GP_manager>().CheckMissionCompleteCondition();
	}

	if(AsBombDifuse)
	AsBombDifuse.Play();

	gameObject.GetComponent<AudioSource>().enabled=false;
	IsBombDefused=true;
	TxtTimeBump.text = "停止";
	Bar.text=string.Empty;

	SparkEffect.SetActive(true);

	// The minimap icon is removed only when PlayerPref.is_apply_change is set. Its GameObject is
	// destroyed one second later.
	if(PlayerPref.is_apply_change)
	{
		MMIcon.HideItem();
		MMIcon.DestroyItem(true);

		Destroy(MMIcon.gameObject,1);
	}

	Invoke("EndBomb",2);
}

void EndBomb()
{
	TxtDiffuse.SetActive(true);
	SparkEffect.SetActive(false);
	TxtTimeBump.text =string.Empty;

}


void UpdateDefusingBomb(float t)
{
	defusetime=t;
	// The value is truncated, so 5.9 down to 5.0 all show five dashes. The tween ends at 1, which
	// leaves one dash until EndDefusingBomb clears the bar.
	switch((int)t)
	{
		case 6:
			Bar.text="------";
		break;
	case 5:
					Bar.text="-----";

		break;
	case 4:
			Bar.text="----";

		break;
	case 3:
				Bar.text="---";

		break;
	case 2:
				Bar.text="--";

		break;
	case 1:
				Bar.text="-";

		break;
	case 0:
				Bar.text=string.Empty;

			break;
	}
}
}
