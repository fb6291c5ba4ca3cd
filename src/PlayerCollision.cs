/*
 * Reacts to the player's trigger contacts by tag: obstacles end the game, the end marker completes
 * the level, and platforms carry the player.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    void OnTriggerEnter(Collider collision)
    {
        if (collision.tag == "Obstacle")
        {
            FindObjectOfType<GameManager>().EndGame();
        }

        if (collision.tag == "End")
        {
            FindObjectOfType<GameManager>().CompleteLevel();
        }

        if (collision.tag == "Platform")
        {
            // This moves this object's grandparent, so the object needs a parent.
            transform.parent.parent = collision.transform;
        }
    }

    void OnTriggerExit(Collider collision)
    {
        if (collision.tag == "Platform")
        {   
            Debug.Log(collision.tag);
            transform.parent.parent = null;
        }
        
    }
}
