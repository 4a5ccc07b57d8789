/*
 * Drives a camera-relative, camera-facing sprite character. Each frame it reads the input axes,
 * moves a CharacterController, and picks a four-way facing for animation and a world axis for the
 * interaction ray. It then plays a clip whose name is built from that state. Two statics are
 * shared with other classes: canMove, which UIManager clears during dialogue, and
 * tranformationIndex, which is set through ChangeEffect. On Space it casts one unit along the ray
 * axis and calls onInteraction on anything it hits on the Interactable layer.
 */
using UnityEngine;

namespace Dravavex
{
    public class PlayerController : MonoBehaviour
    {
        public enum Direction
        {
            Forward,
            Back,
            Left,
            Right
        }

        public enum Transformations
        {
            Default,
            Red
        }

        [SerializeField] private float playerSpeed = 8.0f;
        private CharacterController controller;
        public Camera cam;
        public Animator animator;
        /// <summary>
        /// Appended as a number to every clip name, so clips such as playerIdleBack0 and
        /// playerIdleBack1 must exist for each value used.
        /// </summary>
        public static int tranformationIndex = 0;
        private LayerMask interactMask;

        private Direction facingDirection = Direction.Back;
        private Vector3 raycastDirection = Vector3.forward;

        public static bool canMove = true;

        // Start is called before the first frame update
        void Start()
        {
            // The controller is created here, so Update depends on Start having run first.
            controller = gameObject.AddComponent<CharacterController>();
            // Physics.Raycast takes a bit mask, not a layer index.
            interactMask = 1 << LayerMask.NameToLayer("Interactable");
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKey("escape"))
            {
                Application.Quit();
            }

            Vector3 movedir;

            if (canMove == true)
            {
                movedir = cam.transform.forward * Input.GetAxis("Vertical") +
                          cam.transform.right * Input.GetAxis("Horizontal");
                movedir.y = 0;

                // The larger axis decides facing, and inputs within 0.2 of zero leave the previous
                // facing. Positive vertical sets Back and positive horizontal sets Left, so
                // vertical 0.5 with horizontal -0.3 gives Back.
                if (Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Abs(Input.GetAxis("Horizontal")))
                {
                    if (Input.GetAxis("Vertical") > 0.2f)
                    {
                        facingDirection = Direction.Back;
                    }
                    else if (Input.GetAxis("Vertical") < -0.2f)
                    {
                        facingDirection = Direction.Forward;
                    }
                }
                else
                {
                    if (Input.GetAxis("Horizontal") > 0.2f)
                    {
                        facingDirection = Direction.Left;
                    }
                    else if (Input.GetAxis("Horizontal") < -0.2f)
                    {
                        facingDirection = Direction.Right;
                    }
                }
            }
            else
            {
                movedir = Vector3.zero;
            }
            controller.Move(movedir * Time.deltaTime * playerSpeed);

            // Walk versus idle compares the summed x and z magnitude against 0.1; raycastDirection
            // only changes while walking, so it keeps pointing where the player last moved.
            if (Mathf.Abs(movedir.z) + Mathf.Abs(movedir.x) > 0.1f)
            {
                gameObject.transform.forward = movedir;
                // Snaps the ray to the world axis of the larger move component, so (0.3, 0, -0.6)
                // gives -forward.
                if (Mathf.Abs(movedir.z) > Mathf.Abs(movedir.x))
                {
                    if (movedir.z > 0)
                    {
                        raycastDirection = Vector3.forward;
                    }
                    else
                    {
                        raycastDirection = -Vector3.forward;
                    }
                }
                else
                {
                    if (movedir.x > 0)
                    {
                        raycastDirection = Vector3.right;
                    }
                    else
                    {
                        raycastDirection = -Vector3.right;
                    }
                }

                string animationName = "playerWalk" + facingDirection.ToString() + tranformationIndex;
                animator.Play(animationName);
            }
            else
            {
                string animationName = "playerIdle" + facingDirection.ToString() + tranformationIndex;
                animator.Play(animationName);
            }

            // Turns toward the main camera, then drops the pitch so the sprite stays upright.
            transform.LookAt(Camera.main.transform.position, Vector3.up);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
            Debug.DrawRay(transform.position, raycastDirection, Color.green);
            RaycastHit hit;
            if (Input.GetKeyDown(KeyCode.Space) &&
                Physics.Raycast(transform.position, raycastDirection, out hit, 1, interactMask))
            {
                Debug.Log("Hit!");
                GameObject hitObject = hit.transform.gameObject;
                Debug.Log(hitObject.tag);
                hitObject.GetComponent<InteractableObjectAbstract>().onInteraction();
            }
        }

        public static void ChangeEffect(int index)
        {
            tranformationIndex = index;
        }
    }
}
