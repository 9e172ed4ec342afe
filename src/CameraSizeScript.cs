/*
 * Sets the assigned orthographic camera's size from the main camera's aspect ratio, rounded to one
 * decimal.
 */
using System;
using UnityEngine;

public class CameraSizeScript : MonoBehaviour
{
    public Camera camera;

    private void Start()
    {
        // Example: 16:9 is 1.78, which rounds to 1.8 and keeps the scene's size. 3:2 is 1.5,
        // giving 5.8. 4:3 is 1.33, which rounds to 1.3 and gives 6.4.
        if (Math.Round(Camera.main.aspect, 1) >= 1.7)
        {
        }
        else if (Math.Round(Camera.main.aspect, 1) >= 1.5)
        {
            camera.orthographicSize = 5.8f;
        }
        else
        {
            camera.orthographicSize = 6.4f;
        }
    }
}
