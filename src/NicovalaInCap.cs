/*
 * Drops an anvil when the player enters its trigger, playing the sound from the player's
 * AudioSource.
 */
using UnityEngine;

public class NicovalaInCap : MonoBehaviour
{
    public Rigidbody rb;
    AudioSource anvilEarrape;
    private PlayerMovement player;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerMovement>();
        anvilEarrape = player.GetComponent<AudioSource>();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && rb.isKinematic == true)
        {
            anvilEarrape.Play();
            // Turning off kinematic lets physics drop the anvil and stops later triggers from
            // passing the check.
            rb.isKinematic = false;
        }
    }
}
