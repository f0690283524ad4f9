using UnityEngine;

public class DoNotPlayer : MonoBehaviour
{
	private BoxCollider bc;

	// Use this for initialization
	void Start () {
		bc = this.GetComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			bc.isTrigger = false;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			bc.isTrigger = true;
		}
	}
}
