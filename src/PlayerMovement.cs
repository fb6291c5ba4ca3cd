/*
 * Moves a first-person player with a CharacterController: input moves it directly, and a stored
 * velocity carries jumps, gravity and wall pushes. Wallrunning and WallClimb call the public
 * methods; wall contact turns gravity off and changes what the jump button does. Input is ignored
 * for the first three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public CharacterController controller;

    public float speed = 12f;
    public bool useGravity = true;
    public float gravity = -9.81f;
    public float jumpHeight = 3f;

    private float jumpCnt = 1;

    public Transform groundCheck;
    public float groundDistance = 0.4f;
    public LayerMask groundMask;

    private bool isGrounded;
    private bool isOnWall;

    bool stuck = true;

    Vector3 velocity;

    Transform wall;

    IEnumerator WaitForStart()
    {
        yield return new WaitForSeconds(3);
        stuck = false;
    }
    void Start()
    {
        StartCoroutine(WaitForStart());
    }

    public void WallClimb()
    {
        // The doubled height term launches to twice jumpHeight, about 10.85 instead of 7.67 with
        // the defaults.
        velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity * 2f); 
    }

    public void ResetVelocityOnWallJump(Transform ob)
    {
        useGravity = false;
        velocity.y = 0;
        isOnWall = true;
        wall = ob;
    }

    public void EndWallJump()
    {
        useGravity = true;
        isOnWall = false;
        wall = null;
        StartCoroutine(WaitToResetVelocity());
    }

    IEnumerator WaitToResetVelocity()
    {
        yield return new WaitForSeconds(0.5f);
        // The sideways push from a wall jump stays in velocity until this clears it.
        velocity.x = 0;
        velocity.z = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (stuck == true)
            return;

        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        if (isGrounded && velocity.y < 0)
        {
            // The small downward value keeps the controller pressed to the ground instead of
            // letting fall speed build up.
            velocity.y = -2f;
        }

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;

        controller.Move(move * speed * Time.deltaTime);

        // A press on the ground runs this block, the grounded one and the last one, which leaves
        // jumpCnt at 1. One press in the air then passes here and at the last block, which leaves
        // 3 and blocks further air jumps until landing.
        if (Input.GetButtonDown("Jump") && !isOnWall && jumpCnt <= 1)
        {
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
            jumpCnt++;
        }

        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            jumpCnt = 0;
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
        }

        if (Input.GetButtonDown("Jump") && isOnWall)
        {
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
            Vector3 pushDir = transform.position - wall.position;
            // AngleDir gives +1 or -1 for the side of the wall the player is on, and a push of
            // twice speed, 24 by default, is added along wall.right with that sign.
            float push = AngleDir(wall.forward, pushDir, wall.up);

            velocity += wall.right * speed * 2 * push;
        }

        if (Input.GetButtonDown("Jump")  && !isOnWall && jumpCnt <= 2)
        {
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
            jumpCnt++;
        }

        if (useGravity)
        {
            velocity.y += gravity * Time.deltaTime;
        }

        controller.Move(velocity * Time.deltaTime);
    }

    float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        // Cross(up, fwd) points to the right of fwd, so the sign of the dot tells which side
        // targetDir lies on.
        float dir = Vector3.Dot(Vector3.Cross(up, fwd), targetDir);
        if (dir > 0f)
        {
            return 1f;
        }
        else if (dir < 0f)
        {
            return -1f;
        }
        else
        {
            return 0f;
        }
    }
}
