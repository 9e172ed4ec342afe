/*
 * Turns the main orthographic camera's size and aspect into the visible extent in world units.
 */
using UnityEngine;

public static class CameraUtil
{
    public static float CameraWidth()
    {
        return Camera.main.aspect * CameraHeight();
    }

    public static float CameraHeight()
    {
        // Orthographic size is half the view height. Example: size 5 and aspect 1.6 give a height
        // of 10 and a width of 16.
        return Camera.main.orthographicSize * 2f;
    }

    public static float HalfCameraWidth()
    {
        return CameraWidth() / 2f;
    }

    public static float HalfCameraHeight()
    {
        return CameraHeight() / 2f;
    }
}
