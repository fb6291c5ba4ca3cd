/*
 * Handles wall running on walls tagged RunnableWall. Entering one suspends gravity, locks mouse
 * look and rolls the camera, and leaving reverses each step. The tag on this trigger object,
 * WallRunLeft or WallRunRight, picks the roll direction.
 */
using UnityEngine;

public class Wallrunning : MonoBehaviour
{
    public Transform FPSCam;
    public PlayerMovement player;
    public MouseLook mouse;
    public float WallRunTurnAmount = 10f;
    public float JumpOffUpwardsPush = 100;
    public float JumpOffUpwardsPushMultiplier = 1000;

    #region Horizontal

    private void OnTriggerEnter(Collider other)
    {   

        if (other.transform.CompareTag("RunnableWall"))
        {

            if (transform.CompareTag("WallRunLeft"))
            {
                player.ResetVelocityOnWallJump(other.transform);
                // This stops MouseLook from rewriting the camera rotation and undoing the roll.
                mouse.ableToRotate = false;
                // Each side adds a relative roll; exit undoes it by rotating back the same amount.
                FPSCam.Rotate(0 ,0 ,-WallRunTurnAmount);
            }

            if (transform.CompareTag("WallRunRight"))
            {
                player.ResetVelocityOnWallJump(other.transform);
                mouse.ableToRotate = false;
                FPSCam.Rotate(0 ,0 ,WallRunTurnAmount);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
      if (other.transform.CompareTag("RunnableWall"))
        {
            if (transform.CompareTag("WallRunLeft"))
            {
                // The view is rolled back first; EndWallJump then restores gravity and clears the
                // sideways push half a second later.
                FPSCam.Rotate(0 ,0 ,WallRunTurnAmount);
                player.EndWallJump();
                mouse.ableToRotate = true; 
            }

            if (transform.CompareTag("WallRunRight"))
            {
                FPSCam.Rotate(0 ,0 ,-WallRunTurnAmount);
                player.EndWallJump();
                mouse.ableToRotate = true;
            }
        }
    }

    # endregion Horizontal
}
