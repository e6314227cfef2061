/*
 * Watches its distance to Target every frame and reacts in two bands. Under 30 units it sets
 * Animator layer 1 to weight 0.3. The first time it comes that close, it also asks the
 * GP_Manager's ExtraItemADs to show its extra text. Under 3 units it calls Attack and then
 * deactivates itself. Attack passes its position to GP_manager.Timeover and sets isDead, which
 * makes Update return at once.
 */
using UnityEngine;


public class Suicide : MonoBehaviour 
{
	public Transform Target;
	private Animator anim;
    public ExplosiveObject exp_obj;
	private bool is_suiciderNearbyShow;
	private bool isDead;
	private string behavior = "default";
	private float playerDistance;


	    // Use this for initialization
    void Start () 
    {
		anim = GetComponent<Animator>();
		is_suiciderNearbyShow = false;
    }
	
	// Update is called once per frame
	void Update () 
	{
		if(isDead)
			return;

		playerDistance = Vector3.Distance(Target.transform.position, transform.position);
		
		if(playerDistance < 30f)
		{
			anim.SetLayerWeight(1, 0.3f);
			
			
			if(!is_suiciderNearbyShow)
			{
				is_suiciderNearbyShow = true;
				
					if(GameObject.Find("GP_Manager").gameObject.GetComponent<ExtraItemADs>())
						{
					GameObject gp_manager_ob=GameObject.Find("GP_Manager");
					gp_manager_ob.gameObject.GetComponent<ExtraItemADs>().ExtraTextShow_in();
					}
			
			
			}			
			
		}
		

		if(playerDistance < 3f)
		{
			Attack();
			gameObject.SetActive(false);
		}
			
	}
	

	public void Attack()
	{
		if(GameObject.Find("GP_Manager").gameObject.GetComponent<GP_manager>())
		{
			GameObject gp_manager_ob=GameObject.Find("GP_Manager");

			gp_manager_ob.gameObject.GetComponent<GP_manager>().Timeover(transform.position);
			
			isDead = true;
		}
		

	}

}
