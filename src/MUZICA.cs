using UnityEngine;

public class MUZICA : MonoBehaviour
{
    void Start()
    {
        // A copy from a reloaded scene goes, so the music does not stack.
        if (FindObjectsOfType<MUZICA>().Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }
        // Keeps this object, and so its music, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
