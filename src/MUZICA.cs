using UnityEngine;

public class MUZICA : MonoBehaviour
{
    void Start()
    {
        // Keeps this object, and so its music, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
