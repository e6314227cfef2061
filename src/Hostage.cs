/*
 * Moves a hostage to a target point once enough enemies are down, and ends the game if the hostage
 * dies. Each Rescue_hostage call counts one kill; after RescueAfterKillEnemies calls, Update sends
 * the NavMeshAgent toward Target and plays Run. Within 1 unit of the target it plays Idle and
 * stops the agent. Die plays the death animation, destroys the object after 10 seconds and calls
 * GP_manager.GameOver 2 seconds later.
 */
using UnityEngine;
public class Hostage : MonoBehaviour {
    
    UnityEngine.AI.NavMeshAgent agent;
    public Transform Target;

    public Transform Player;

    Animator anim;
    bool isDead = false;

    GP_manager Ob_GPmanager;

    private float playerDistance;
    private float TargetDistance;

    /// <summary>
    /// A one-shot state: Fredom and ReachToTargetPosition each act once in Update and then fall
    /// back to default.
    /// </summary>
    private string behavior = "default";
    private int KillEnemies = 0;

    public int RescueAfterKillEnemies = 2;
    
    // Use this for initialization
    void Start () {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        anim = GetComponent<Animator>();
		// The manager is looked up only when is_apply_change is set; otherwise ShowWindowGameover
		// does nothing.
		if (PlayerPref.is_apply_change) {
			Ob_GPmanager = GameObject.Find("GP_Manager").GetComponent<GP_manager>();
		}
        anim.SetLayerWeight(1, 1.0f);

    }

    // Update is called once per frame
    void Update () {
        if (isDead)
        {
            return;
        }
        playerDistance = Vector3.Distance(Player.transform.position, transform.position);
        TargetDistance = Vector3.Distance(Target.transform.position, transform.position);

        // Checked every frame, so while within 1 unit the Idle check and agent stop repeat each
        // frame.
        if (TargetDistance <= 1.0f)
        {
            behavior = "ReachToTargetPosition";
        }

        switch (behavior)
        {
            case ("default"):
              
                break;

            case ("Fredom"):
                agent.destination = Target.transform.position;
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                {
                    anim.Play("Run");
                }                
                behavior = "default";
                break;

            case ("ReachToTargetPosition"):
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    anim.Play("Idle");
                }


                behavior = "default";
                agent.Stop();
                break;


        }
    }


    public void Rescue_hostage()
    {
        
        Debug.Log("Rescue Hostage");
        KillEnemies = KillEnemies + 1;

        if (KillEnemies >= RescueAfterKillEnemies)
        {

            behavior = "Fredom";
        }
    }

    public void Die()
    {
        Debug.Log("Die Hostage");
        // Later calls are ignored, so GameOver is scheduled only once for each hostage.
        if (isDead)
        {
            return;
        }
        else
        {
            isDead = true;
            agent.Stop();
            anim.Play("Death");
            Destroy(gameObject, 10);

            Invoke("ShowWindowGameover", 2);
        }
    }

	public void ShowWindowGameover()
	{
		if (Ob_GPmanager != null)
		{
			Ob_GPmanager.GameOver();
		}
	}
}
