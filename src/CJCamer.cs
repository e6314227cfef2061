using UnityEngine;

public class CJCamer : MonoBehaviour {
    public Transform target;
    Transform thisTransform;
    // Use this for initialization
    void Start () {
        thisTransform = transform;
    }
	
	// Update is called once per frame
	void Update () {
        // Re-aims every frame so the camera follows target as it moves.
        thisTransform.LookAt(target);
	}
}
