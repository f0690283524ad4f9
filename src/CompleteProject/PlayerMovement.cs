/*
 * Each physics step reads the left, right and up touch flags from the CameraFollow component on
 * the assigned camera object. It then slides the rigidbody along the x axis, sets the walk
 * animation and tries a jump. Update caps upward speed during a short jump window and later clears
 * it. When the input sign flips, Update also plays a 180-degree yaw turn over several frames.
 * Awake must run first so the Animator, Rigidbody and CameraFollow references exist before
 * FixedUpdate uses them.
 */
using UnityEngine;

namespace CompleteProject
{
    public class PlayerMovement : MonoBehaviour
    {
        /// <summary>
        /// Upward speed cap, applied in Update only while a jump is in progress, so the jump force
        /// cannot push the body faster than 6 units per second.
        /// </summary>
        private const float MAX_Y_VELOCITY = 6f;

        /// <summary>
        /// Ground rays start this far above the pivot; with the 0.45 ray length they reach 0.05
        /// below it.
        /// </summary>
        private const float RAYCAST_JUMP_DIST = 0.4f;

        /// <summary>
        /// Turn speed in degrees per second; a full 180-degree turn takes 0.36 seconds.
        /// </summary>
        private const int TIME_ROTATE = 500;

        public GameObject camera;//a kamera gameobject  

        private enum rotateState
        {
            left,
            right
        };

        public float jump = 270f;
        //a kamera scriptje, ennek a változóit szeretnénk elérni  
        private CameraFollow cFollow;

        public float speed = 2.5f;
        private bool isJump = false;

        private Vector3 movement;
        private Animator anim;
        private Rigidbody playerRigidbody;

        private float beforeY;
        private float h, v;
        private int direction = 1;

        private float jumpTime;

        private string[] noColliderTags = new string[] { "car" };

        private float groundRayLength = 0.45f;

        //turning.
        private float beforeH = 1;
        private float val;
        private float rotateAngle;
        private bool isRotating;
        private float radius = 3;
        private float height = 2;

        /// <summary>
        /// Tracked yaw: 90 when facing right and -90 when facing left. A turn sweeps it 180 degrees
        /// to the other value.
        /// </summary>
        private float rotY = 90;

        void Awake()
        {
            anim = GetComponent<Animator>();
            playerRigidbody = GetComponent<Rigidbody>();

            // The camera object must carry a CameraFollow component, because its touch flags drive
            // all input here.
            cFollow = camera.GetComponent<CameraFollow>();
        }

        void Start()
        {
        }

        void FixedUpdate()
        {
            //input:
            int moveHor = 0;
            if (cFollow.buttonLeftTouch)
                moveHor = -1;
            else if (cFollow.buttonRightTouch)
                moveHor = 1;

            Move(moveHor);
            Animating(moveHor); // Call the 'Animating' function.

            if (cFollow.buttonUpTouch)
                Jump();
        }

        private bool checkCollider(RaycastHit hit)
        {
            if (hit.collider.tag == "car")
                return false;

            return true;
        }

        /// <summary>
        /// Reports grounded if any of three downward rays, at the pivot and 0.3 to each side, hits
        /// a collider not tagged car. During the jump window it reports false, so the force is not
        /// added again on the following physics steps.
        /// </summary>
        private bool CheckGroundStatus()
        {
            if (isJump)
                return false;

            Vector3 point = transform.position;
            point.x -= 0.3f;
            Vector3 point2 = transform.position;
            point2.x += 0.3f;
            RaycastHit hit;

            if (Physics.Raycast(point + Vector3.up * RAYCAST_JUMP_DIST, Vector3.down, out hit, groundRayLength) && checkCollider(hit))
                return true;
            if (Physics.Raycast(transform.position + Vector3.up * RAYCAST_JUMP_DIST, Vector3.down, out hit, groundRayLength) && checkCollider(hit))
                return true;
            if (Physics.Raycast(point2 + Vector3.up * RAYCAST_JUMP_DIST, Vector3.down, out hit, groundRayLength) && checkCollider(hit))
                return true;

            return false;
        }

        private void Jump()
        {

            if (CheckGroundStatus())
            {
                // Refuses the jump while the body is falling faster than 1 unit per second.
                if (playerRigidbody.velocity.y >= -1)
                {
                    playerRigidbody.AddForce(Vector3.up * jump);
                    isJump = true;
                    // Update counts this down; once it runs out, isJump clears and ground checks
                    // work again.
                    jumpTime = 0.2f;
                }
            }
        }

        private void Move(float h)
        {
            movement.Set(h, 0f, 0f);
            // Zero input normalises to a zero vector, so the body stays put. Inside FixedUpdate,
            // deltaTime is the fixed step, for example 2.5 × 0.02 = 0.05 units per step.
            movement = movement.normalized * speed * Time.deltaTime;
            playerRigidbody.MovePosition(transform.position + movement);
        }

        void Update()
        {
            if (isJump)
            {
                if (playerRigidbody.velocity.y > MAX_Y_VELOCITY)
                {
                    Vector3 velocity = playerRigidbody.velocity;
                    velocity.y = MAX_Y_VELOCITY;
                    playerRigidbody.velocity = velocity;
                }

                if (jumpTime > 0)
                    jumpTime -= Time.deltaTime;
                else
                {
                    jumpTime = 0;
                    isJump = false;
                }
            }

            if (isRotating)
            {
                if (rotateAngle > 0)
                {
                    val = Time.deltaTime * TIME_ROTATE;
                    rotY += val;
                    if (rotY >= rotateAngle)
                    {
                        isRotating = false;
                        // Trims the last step so the turn ends exactly on the target. For example,
                        // if rotY goes from 85 to 95 with val 10, val becomes 10 + (90 − 95) = 5.
                        val += rotateAngle - rotY;
                        rotY = 90;
                    }
                }
                else
                {
                    val = Time.deltaTime * TIME_ROTATE * -1;
                    rotY += val;
                    if (rotY <= rotateAngle)
                    {
                        isRotating = false;
                        val += rotateAngle - rotY;
                        rotY = -90;
                    }

                }
                transform.Rotate(new Vector3(0, val, 0));
            }

        }

        private void rotate(rotateState rs)
        {
            // Tells the camera to switch sides and starts the turn that Update runs over the next
            // frames.
            cFollow.switchDirection();
            if (rs == rotateState.left)
                rotateAngle = -90;
            else
                rotateAngle = 90;

            isRotating = true;
        }

        /// <summary>
        /// Turns only when the input sign flips. beforeH keeps the last nonzero input and starts at
        /// 1, so the first right press starts no turn. Releasing the button (h = 0) and then
        /// pressing the same way again also starts no turn.
        /// </summary>
        void Animating(float h)
        {
            bool walking = h != 0f;
            anim.SetBool("IsWalking", walking);

            // If the player is changing direction (h has a different sign to turning)...
            if (beforeH < h && h != 0)
            {
                rotate(rotateState.right);
                beforeH = h;
                // Otherwise if the player is not turning and is moving...
            }
            else if (beforeH > h && h != 0)
            {
                rotate(rotateState.left);
                beforeH = h;
            }

        }
    }
}
