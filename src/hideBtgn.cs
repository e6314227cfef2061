using UnityEngine;
public class hideBtgn : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Start runs only once, so the object stays visible if other code reactivates it later.
        gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
