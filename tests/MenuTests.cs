/*
 * Drives the menu buttons: scene changes, leaderboard sign-in, sharing a screenshot, the settings
 * and info panels, the sound switch and the tutorial restart. Results are read from the active
 * scene, the shown UI, PlayerPrefs, AudioListener and the captured log.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Theory]
    [InlineData("homeButton", "Game")]
    [InlineData("shopButton", "Shop")]
    [InlineData("whaleButton", "Whales")]
    public void MenuButtonsOpenTheirScreens(string button, string scene)
    {
        Start();
        Run("crash", "wait 2");
        var left = Game;
        Run("click " + button);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // A different controller, or none in scenes without one, shows that the scene was really
        // loaded anew.
        Assert.NotSame(left, GameObject.Find("GameController")?.GetComponent<GameControllerScript>());
    }

    [Fact]
    public void LeaderboardSignsInFirstWhenSignedOut()
    {
        Start("--platform", "LinuxPlayer");
        Run("click leaderboardButton");
        // The first press only signs in; the boards open on the second press.
        Assert.True(Social.localUser.authenticated);
        Assert.DoesNotContain("leaderboards shown", log.ToString());

        Run("click leaderboardButton");
        Assert.Contains("Social: leaderboards shown", log.ToString());
    }

    [Fact]
    public void ShareWritesTheScreenshotAndPostsTheBest()
    {
        PlayerPrefs.SetInt(Constants.MAX_SCORE, 12);
        Start();
        Run("click twitterButton");
        Assert.DoesNotContain("ReadPixels", log.ToString());
        var image = Path.Combine(data, "TwitterImage.png");
        // The first four bytes are the PNG signature, so a real image file is written without any
        // ReadPixels call showing in the log.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(image).Take(4));
        Assert.Contains("PostImageOnTwitter(" + image + ", I swam 12 points! Can you beat me? Android https://", log.ToString());
    }

    [Fact]
    public void SettingsOpenTheInfoPanelAndGoBack()
    {
        Start();
        Run("click settingsButton");
        Assert.Null(Shown("shopButton"));
        Run("click infoButton", "click rateButton");
        Assert.NotNull(Shown("infoBlur"));
        Assert.Contains("OpenURL: market://", log.ToString());

        Run("click backSettingsButton");
        Assert.Null(Shown("soundButton"));
        Assert.NotNull(Shown("shopButton"));
    }

    [Fact]
    public void SoundIsOnUntilTurnedOffAndStaysOffOnTheNextStart()
    {
        Start();
        Assert.Equal(Constants.SOUND_ON, PlayerPrefs.GetString(Constants.PLAYER_SOUND));
        Run("click settingsButton", "click soundButton");
        Assert.Equal(0f, AudioListener.volume);

        // The engine state is wiped, but the second Start passes the same data folder, so the
        // stored sound choice must survive and mute again.
        Engine.Reset();
        Start();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("noSoundSprite", Game.soundButton.image.sprite.name);
    }

    [Fact]
    public void TutorialReloadsIntoATutorialRun()
    {
        Start();
        Run("click settingsButton", "click tutorialButton");
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.TUTORIAL));
        Assert.Null(Shown("scoreText"));
        // The tutorial run waits in NONE after the reload and only enters INIT two seconds later.
        Assert.Equal(GameState.NONE, Game.GetGameState());

        Run("wait 2");
        Assert.Equal(GameState.INIT, Game.GetGameState());
    }
}
