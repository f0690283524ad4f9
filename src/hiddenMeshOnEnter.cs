using UnityEngine;

public class hiddenMeshOnEnter : MonoBehaviour {

    public GameObject hide;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // With no target set, the trigger hides its own object, so it fires only once.
            if (!hide)
                hide = this.gameObject;
            hide.SetActive(false);
        }
    }
}
