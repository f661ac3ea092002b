/*
 * Moves this object every frame to the mouse position, converted to world space through
 * thisCamera.
 */
using UnityEngine;

public class MousePoint : MonoBehaviour
{
    public Camera thisCamera;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = thisCamera.ScreenToWorldPoint(Input.mousePosition);

    }
}
