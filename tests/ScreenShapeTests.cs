using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScreenShapeTests
{
    [Theory]
    [InlineData(1920, 1080, 5f, 1920f, 1080f)]
    [InlineData(1920, 1280, 5.8f, 1920f, 1280f)]
    [InlineData(2048, 1536, 6.4f, 2048f, 1536f)]
    public void CameraAndCanvasFitTheScreen(int width, int height, float size, float referenceWidth, float referenceHeight)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<CameraSizeScript>().camera = camera;
        var scaler = new GameObject("Canvas").AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(1920f, 1080f);
        scaler.gameObject.AddComponent<CanvasScaleScript>().scaler = scaler;

        Engine.Frame();

        Assert.Equal(size, camera.orthographicSize);
        Assert.Equal(new Vector2(referenceWidth, referenceHeight), scaler.referenceResolution);
    }
}
