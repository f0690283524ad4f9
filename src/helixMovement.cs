using UnityEngine;
using CompleteProject;

/*
 *  very simple control of helicopter
 */
public class helixMovement : MonoBehaviour {

    public Camera camera;//camera rotar

    private CameraFollow cFollow;//get bool values who controler
    private Rigidbody playerRigidbody;//helicopter RB
    private Vector3 move;//player move up,left,right
    private Quaternion currentRot;//helix curentRotation

    private float speed = 12f;//helicopter speed
    private int direction=1;//direction left or right

    void Awake()
    {
        playerRigidbody = GetComponent<Rigidbody>();
        cFollow = camera.GetComponent<CameraFollow>();
    }

    /// <summary>
    /// Force is (h, up, 0) times 12. Left with up held gives (-12, 12, 0).
    /// </summary>
    void Move(float h,float up=0)
    {
        move.Set(h, up, 0);
        playerRigidbody.AddForce(move * speed);
    }

    void Start()
    {
        move = new Vector3(0, 0, 0);
        currentRot = Quaternion.identity;
        this.transform.rotation = currentRot;//helicopter stay start position
    }

    void FixedUpdate()
    {
        // Horizontal sign: -1 left, 0 none, 1 right.
        int moveHor = 0;
        if (cFollow.buttonLeftTouch)//left move
        {
            moveHor = -1;
            currentRot = this.transform.rotation;//get x,y,z,w of Rotation
            // Adds 0.007 to z each physics step, more than the 0.005 Update takes back, so the
            // tilt grows while held.
            currentRot.z += .007f; //rotar right
            this.transform.rotation = currentRot;//assign new Rotation
        }
        else if (cFollow.buttonRightTouch)//right move
        {
            moveHor = 1;
            currentRot = this.transform.rotation;//get x,y,z,w of Rotation
            currentRot.z -= .007f;//rotar left
            this.transform.rotation = currentRot;//assign new Rotation
        }

        if (cFollow.buttonUpTouch) //fly move
            Move(moveHor, 1);
        else //down move
            Move(moveHor);
    }

    void Update()
    {
        // Eases z toward 0 by 0.005 per frame. Values within ±0.005 are left as they are.
        if (this.transform.rotation.z > .005f)//help to rotation up and isCollider
        {
            currentRot = this.transform.rotation;
            currentRot.z -= .005f;
            this.transform.rotation = currentRot;
        }
        else if (this.transform.rotation.z < -.005f)//help to rotation up and isCollider
        {
            currentRot = this.transform.rotation;
            currentRot.z += .005f;
            this.transform.rotation = currentRot;
        }
    }

    public void setRotarSpeed(float val)
    {
        // Looks up the child named "Rotar" on every call.
        Transform Rotar = this.transform.FindChild("Rotar");
        HeliRotorController hRC = Rotar.GetComponent<HeliRotorController>();
        hRC.RotarSpeed = val;
    }
}
