/*
 * Fades a full-screen image from its current colour to clear when the scene starts, or after
 * Restart, then disables the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneFade : MonoBehaviour
{
    public Image screenFader;
    public float speed;

    private bool sceneStarting = true;

    private void Awake()
    {
        Application.targetFrameRate = 600;
        screenFader.rectTransform.sizeDelta = new Vector2(1920, 1080);
    }

    private void StartScene()
    {
        FadeToClear();

        // Lerping by a fraction each frame only approaches zero, so at alpha 0.05 the image snaps
        // to clear and stops updating.
        if (screenFader.color.a <= 0.05f)
        {
            screenFader.color = Color.clear;
            screenFader.enabled = false;
            sceneStarting = false;
        }
    }

    private void FadeToClear()
    {
        // Example: speed 2 at 60 fps gives t ≈ 0.033, so alpha goes from 1 to about 0.967 in one
        // frame. A t of 1 or more clears the image in one frame.
        screenFader.color = Color.Lerp(screenFader.color, Color.clear, speed * Time.deltaTime);
    }

    private void Update()
    {
        if (sceneStarting)
            StartScene();
    }

    public void Restart(float speed)
    {
        this.speed = speed;
        screenFader.color = Color.white;
        screenFader.enabled = true;
        sceneStarting = true;
    }
}
