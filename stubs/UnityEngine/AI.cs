// Stand-in for Unity's navigation agent (UnityEngine.AI): it moves its object straight toward the
// destination each frame until stopped.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool moving;

        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get { return target; } set { target = value; moving = true; } }

        public void Stop() { moving = false; }

        internal override void EngineUpdate()
        {
            if (!moving) return;
            Vector3 to = target - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = to.magnitude <= step ? target : transform.position + to.normalized * step;
        }
    }
}
