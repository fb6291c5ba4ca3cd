/*
 * Turns mouse movement into first-person looking: vertical input pitches this camera, and
 * horizontal input yaws the player body.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;

    public Transform playerBody;

    /// <summary>
    /// Wallrunning clears this while on a wall, so the rolled camera is not rewritten here.
    /// </summary>
    public bool ableToRotate = true;

    private float xRotation = 0f;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
        if (ableToRotate)
        {
            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

            // Subtracting makes an upward mouse move tilt the view up; the clamp keeps pitch
            // between straight up and straight down.
            xRotation -= mouseY;
            xRotation = Mathf.Clamp(xRotation, -90f, 90f);

            transform.localRotation = Quaternion.Euler(xRotation, 0f, transform.localRotation.z);
            playerBody.Rotate(Vector3.up * mouseX);
        }
    }
}
