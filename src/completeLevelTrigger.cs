using UnityEngine;

public class completeLevelTrigger : MonoBehaviour {

	// Variables
	public GameObject mainCamera;
	private endLevel el;

	//Use this for inicialization
	void Start () {
		el = mainCamera.GetComponent<endLevel>();
	}

	//Function OnTrigger that sets the level for complete
	//i.e: No reload
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" || other.tag == "PlayerDisabled") {
			// Set before enabling endLevel so it treats this as completion, not a reload.
			el.reloadLevel = false;
			el.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
