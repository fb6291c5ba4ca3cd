/*
 * Makes the assigned player ride a platform by parenting it to the platform while it is inside the
 * trigger.
 */
using UnityEngine;

public class PlatformaMiscatoare : MonoBehaviour
{
    public GameObject Player;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Player)
        {
            Player.transform.parent = transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Player)
        {
            Player.transform.parent = null;
        }
    }
}
