using UnityEngine;
using UnityEngine.UI;

public class MenuInstantiate : MonoBehaviour {

	public GameObject  Menu;
	void Start () {
	
		// Spawns a fresh copy of the Menu prefab each time this object starts; the prefab asset
		// itself is left untouched.
		Instantiate(Menu);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
