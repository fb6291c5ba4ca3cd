/*
 * Scrolls the lava texture sideways by speed units per second, which is 0.5 by default.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    public float speed = 0.5f;
    public MeshRenderer m;
    Vector2 offset;
    void Update()
    {
        offset = m.material.mainTextureOffset;
        offset.x += speed * Time.deltaTime;
        m.material.mainTextureOffset = offset;
    }
}
