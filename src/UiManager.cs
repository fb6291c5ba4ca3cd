using UnityEngine;

public class UiManager : MonoBehaviour
{
    public GameObject NextLevel;
    // Start is called before the first frame update
    void Start()
    {
        // Shows the next level object as soon as the scene starts.
        NextLevel.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
