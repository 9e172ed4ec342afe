/*
 * Picks the canvas scaler's reference resolution from the main camera's aspect ratio, rounded to
 * one decimal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CanvasScaleScript : MonoBehaviour
{
    public CanvasScaler scaler;

    private void Start()
    {
        // At 1.7 and above, the resolution set in the scene stays. Example: 3:2 rounds to 1.5 and
        // gets 1920x1280, also 3:2. 4:3 rounds to 1.3 and gets 2048x1536, also 4:3.
        if (Math.Round(Camera.main.aspect, 1) >= 1.7)
        {
        }
        else if (Math.Round(Camera.main.aspect, 1) >= 1.5)
        {
            scaler.referenceResolution = new Vector2(1920f, 1280f);
        }
        else
        {
            scaler.referenceResolution = new Vector2(2048f, 1536f);
        }
    }
}
