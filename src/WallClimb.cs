/*
 * Launches the player up a wall tagged WallC if touched while Left Shift is held.
 */
using UnityEngine;

public class WallClimb : MonoBehaviour
{
    public PlayerMovement player;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "WallC" && Input.GetKey(KeyCode.LeftShift))
        {
            player.WallClimb();
        }
    }
}
