using UnityEngine;

public class colorButton : MonoBehaviour {

	//Arrays Group of different things to hide or show
	public GameObject[] normalHidden;
	public GameObject[] normalVisible;
	public GameObject[] redHidden;
	public GameObject[] redVisible;
	public GameObject[] greenHidden;
	public GameObject[] greenVisible;
	
	//Variables
	public stateColor thisColor;
	private AudioSource click;
	public GameObject camera;
	private Camera camScr;
	
	public Color normal;
	public Color red;
	public Color green;
	
	public bool normalHiddenStart = true;

	// Use this for initialization
	void Start () {
		camScr = camera.GetComponent<Camera>();
		if(thisColor == stateColor.normal && normalHiddenStart){
			// click is still unset here, so this start-up call never plays a sound.
			updateColor(false);
		}
		click = this.GetComponent<AudioSource> ();
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			updateColor(true);
		}
	}


	/* START ---  Function to change the Background Color
	 * and make the items to visible or invisible
	 */
	public void updateColor(bool isColor = true){
		// With isColor false, only the show and hide lists are applied and the background stays as
		// it is.
		switch(thisColor){
		case stateColor.normal:
			if(isColor){
				camScr.backgroundColor=normal;
			}
			// Hidden runs before visible, so an object in both lists ends up active.
			if(normalHidden.Length>0){
				foreach(GameObject ob in normalHidden){
					// Empty array slots are skipped.
					if(ob){
						ob.SetActive(false);
					}
				}
			}
			
			if(normalVisible.Length>0){
				foreach(GameObject ob in normalVisible){
					if(ob){
						ob.SetActive(true);
					}
				}
			}
			break;
		case stateColor.red: 
			if(isColor){
				camScr.backgroundColor=red;
			}
			
			foreach(GameObject ob in redHidden){
				ob.SetActive(false);
			}
			
			foreach(GameObject ob in redVisible){
				ob.SetActive(true);
			}
			break;
		case stateColor.green:
			if(isColor){
				camScr.backgroundColor=green;
			}
			foreach(GameObject ob in greenHidden){
				ob.SetActive(false);
			}
			
			foreach(GameObject ob in greenVisible){
				ob.SetActive(true);
			}
			break;
		}

		// Plays only if this object has an AudioSource.
		if(click){
			click.Play();
		}
	}
	//--- END


	// Enumeration of the different color states 
	// that can exist
	public enum stateColor{
		normal,
		red,
		green
	};
}
