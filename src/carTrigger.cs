/*
 * Shows the car button on the main camera's CameraFollow, passing this object's parent, when a
 * "Player" or "player" tagged collider enters this trigger, and hides it when that collider
 * leaves.
 */
using UnityEngine;

public class carTrigger : MonoBehaviour {

	CompleteProject.CameraFollow cf;

	Collider col;

	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.Find("Main Camera");
		cf = camera.GetComponent<CompleteProject.CameraFollow>();
		col = this.GetComponent<Collider>();
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player" || other.tag == "player")
		{
			cf.HideCarButton();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" || other.tag == "player")
		{
			cf.ShowCarButton(this.transform.parent);
		}
	}

	void FixedUpdate()
	{
		col.enabled = !col.enabled;
	}
}
