/*
 * Drives the car sideways from the left and right touch flags on the camera's CameraFollow. It
 * applies a horizontal force every physics step and switches the right-hand wheel animations when
 * the direction changes.
 */
using UnityEngine;

public class carMovement : MonoBehaviour {

	public GameObject camera;
	private CompleteProject.CameraFollow cFollow;
	private Rigidbody playerRigidbody;			// Reference to the player's rigidbody.
	private Vector3 move;

	private Transform Wheel_LF,Wheel_LR,Wheel_RF,Wheel_RR;
	private Animation animationWheel_LF,animationWheel_LR,animationWheel_RF,animationWheel_RR;
	private const float animSpeed=150f;

	private float animBefore;

	private float speed=80f;
	private int direction=1;

	void Awake(){
		playerRigidbody = GetComponent<Rigidbody>();
		cFollow = camera.GetComponent<CompleteProject.CameraFollow>();
	}

	void FixedUpdate(){
		int go = 0;
		// Left wins when both flags are set, so the result is always -1, 0 or 1.
		if (cFollow.buttonLeftTouch) {
			go = -1;
		} else if (cFollow.buttonRightTouch) {
			go = 1;
		} else {
			go = 0;
		}
		Move(go);
		animateWheels(go);
	}

	void animateWheels(float h){
		// animBefore starts at 0, so standing still plays nothing, and Play or Stop runs only when
		// the direction changes rather than every physics step.
		if (animBefore != h) {
			if(h==0)
			{
				animationWheel_RF.Stop();
				animationWheel_RR.Stop();
			}
			else if(h==-1)
			{
				animationWheel_RF.Play("Fan_Rotate");
				animationWheel_RR.Play("Fan_Rotate");
			}
			else if(h==1)
			{
				animationWheel_RF.Play("Fan_Rotate_Right");
				animationWheel_RR.Play("Fan_Rotate_Right");
			}
			animBefore = h;
		}
	}
	
	void Move (float h){
		
		move.Set(h,0f,0f);
		// The force acts on x only: go = 1 gives (80, 0, 0) per FixedUpdate and go = -1 gives
		// (-80, 0, 0).
		playerRigidbody.AddForce (move * speed);
	} 
	
	
	// Use this for initialization
	void Start () {
		move = new Vector3(0,0,0); 
		Wheel_LF = this.transform.FindChild ("Wheel_LF");
		Wheel_LR = this.transform.FindChild ("Wheel_LR");
		Wheel_RF = this.transform.FindChild ("Wheel_RF");
		Wheel_RR = this.transform.FindChild ("Wheel_RR");


		animationWheel_LF = Wheel_LF.GetComponent<Animation> ();
		animationWheel_LR = Wheel_LR.GetComponent<Animation> ();
		animationWheel_RF = Wheel_RF.GetComponent<Animation> ();
		animationWheel_RR = Wheel_RR.GetComponent<Animation> ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
