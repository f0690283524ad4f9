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
    private Quaternion cyrrentRot;//helix curentRotation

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
        cyrrentRot = Quaternion.identity;
        this.transform.rotation = cyrrentRot;//helicopter stay start position
    }

    void FixedUpdate()
    {
        // Horizontal sign: -1 left, 0 none, 1 right. It hides the move field inside this method.
        int move = 0;
        if (cFollow.buttonLeftTouch)//left move
        {
            move = -1;
            cyrrentRot = this.transform.rotation;//get x,y,z,w of Rotation
            // Adds 0.007 to z each physics step, more than the 0.005 Update takes back, so the
            // tilt grows while held.
            cyrrentRot.z += .007f; //rotar right
            this.transform.rotation = cyrrentRot;//assign new Rotation
        }
        else if (cFollow.buttonRightTouch)//right move
        {
            move = 1;
            cyrrentRot = this.transform.rotation;//get x,y,z,w of Rotation
            cyrrentRot.z -= .007f;//rotar left
            this.transform.rotation = cyrrentRot;//assign new Rotation
        }

        if (cFollow.buttonUpTouch) //fly move
            Move(move, 1);
        else //down move
            Move(move);
    }

    void Update()
    {
        // Eases z toward 0 by 0.005 per frame. Values within ±0.005 are left as they are.
        if (this.transform.rotation.z > .005f)//help to rotation up and isCollider
        {
            cyrrentRot = this.transform.rotation;
            cyrrentRot.z -= .005f;
            this.transform.rotation = cyrrentRot;
        }
        else if (this.transform.rotation.z < -.005f)//help to rotation up and isCollider
        {
            cyrrentRot = this.transform.rotation;
            cyrrentRot.z += .005f;
            this.transform.rotation = cyrrentRot;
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
