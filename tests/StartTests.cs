/*
 * Checks start-up: seeded prefs must appear as defaults and UI text after Start, and a --screen
 * size must set camera and canvas scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunStoresTheDefaultsAndOpensTheGame()
    {
        // Seeded before Start so the text checks below can show stored values.
        PlayerPrefs.SetInt(Constants.MAX_SCORE, 40);
        PlayerPrefs.SetInt(Constants.MONEY, 7);

        Start();

        Assert.Equal(1f, PlayerPrefs.GetFloat(Constants.MULTIPLIER));
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("x1.0", Shown("multiplierText"));
        Assert.Equal("40", Shown("maxScoreText"));
        Assert.Equal("7", Shown("moneyText"));
        Assert.Equal("soundSprite", Game.soundButton.image.sprite.name);
    }

    /// <summary>
    /// Lower width-to-height ratios expect a larger orthographic size: 16:9 gives 5, 3:2 gives 5.8
    /// and 4:3 gives 6.4. The reference resolution always equals the screen.
    /// </summary>
    [Theory]
    [InlineData("1920x1080", 5f, 1920f, 1080f)]
    [InlineData("1920x1280", 5.8f, 1920f, 1280f)]
    [InlineData("2048x1536", 6.4f, 2048f, 1536f)]
    public void CameraAndCanvasFitTheScreen(string screen, float size, float width, float height)
    {
        Start("--screen", screen);

        Assert.Equal(size, Camera.main.orthographicSize);
        Assert.Equal(new Vector2(width, height), GameObject.Find("CanvasScaleScript").GetComponent<CanvasScaler>().referenceResolution);
    }
}
