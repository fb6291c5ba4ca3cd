/*
 * Logs a message, then closes the running application.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
    public void quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
    
}
