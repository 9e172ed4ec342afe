/*
 * Follows a run from the first press to game over: starting, scoring with the multiplier, coins,
 * the final score and best, the pause countdown and the scene fader. Checks read the game state,
 * shown texts, PlayerPrefs, Time.timeScale and the log.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void FirstPressPlaysInPlaceAndAfterARunThePressReloadsIntoANewRun()
    {
        // With random whale choice on and whales 4 and 7 owned, the new run must select one of
        // them.
        PlayerPrefs.SetInt(Constants.WHALE_RANDOM, 1);
        PlayerPrefs.SetString(Constants.WHALES, "4,7");
        Start();
        Run("click startButton");
        Assert.Equal(GameState.INIT, Game.GetGameState());
        Assert.Equal("0", Shown("scoreText"));
        Assert.Null(Shown("startButton"));
        Assert.NotNull(Shown("pauseButton"));

        Run("score 5", "crash", "wait 2");
        var ended = Game;
        // After a run the start press reloads the scene, so a new controller appears, while
        // NEW_GAME stays at its stop value.
        Run("click startButton");
        Assert.NotSame(ended, Game);
        Assert.Equal(GameState.INIT, Game.GetGameState());
        Assert.Equal("0", Shown("scoreText"));
        Assert.Equal(Constants.NEW_GAME_STOP, PlayerPrefs.GetString(Constants.NEW_GAME));
        Assert.Contains(PlayerPrefs.GetInt(Constants.WHALE_SELECTED), new[] { 4, 7 });
    }

    [Fact]
    public void ScoreAddsOneOrTwoTimesTheMultiplierTruncated()
    {
        PlayerPrefs.SetInt(Constants.FIRST_PLAY, 1);
        PlayerPrefs.SetFloat(Constants.MULTIPLIER, 1.5f);
        Start();
        Run("click startButton", "score 3");
        // Raw points are multiplied, then truncated: 3 times 1.5 is 4.5, shown as 4. With double
        // on, 1 point becomes 2 times 1.5, adding 3 for a total of 7.
        Assert.Equal("4", Shown("scoreText"));

        Run("double on", "score 1");
        Assert.Equal("7", Shown("scoreText"));
    }

    [Fact]
    public void CoinsAreCountedAndStored()
    {
        Start();
        Run("click startButton", "coin 3");
        Assert.Equal("3", Shown("moneyText"));
        Assert.Equal(3, PlayerPrefs.GetInt(Constants.MONEY));
    }

    [Fact]
    public void GameOverShowsTheFinalScoreAndStoresOnlyANewBest()
    {
        PlayerPrefs.SetInt(Constants.FIRST_PLAY, 1);
        PlayerPrefs.SetFloat(Constants.MULTIPLIER, 1.5f);
        PlayerPrefs.SetInt(Constants.MAX_SCORE, 50);
        Start();
        Run("click startButton", "score 37", "crash", "wait 2");
        // 37 times 1.5 is 55.5, truncated to 55, which beats the stored 50 and becomes the best.
        // The next run's 10 points give 15, so the best stays 55 while the crash count still
        // rises.
        Assert.Equal("NEW RECORD: 55!", Shown("finalScoreText"));
        Assert.Equal("55", Shown("maxScoreText"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.MAX_CRASHES));
        Assert.Contains("Analytics: GameOver points=55", log.ToString());

        Run("click startButton", "score 10", "crash", "wait 2");
        Assert.Equal("SCORE: 15", Shown("finalScoreText"));
        Assert.Equal(55, PlayerPrefs.GetInt(Constants.MAX_SCORE));
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.MAX_CRASHES));
    }

    [Fact]
    public void PauseStopsTimeAndResumesThroughACountdown()
    {
        Start();
        Run("click startButton", "click pauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("PAUSE", Shown("pauseText"));
        Assert.NotNull(Shown("homeButton"));
        Assert.False(GameObject.Find("BallenaScript").GetComponent<BallenaScript>().keysEnabled);

        var countdown = new List<string>();
        Run("click pauseButton");
        // Time advances in waits of 0.05, capped at 200 steps, and each new pair of text and time
        // scale is recorded once.
        for (var i = 0; i < 200 && Time.timeScale < 1f; i++)
        {
            var step = Shown("pauseText") + " " + Time.timeScale.ToString(CultureInfo.InvariantCulture);
            if (countdown.LastOrDefault() != step)
                countdown.Add(step);
            Run("wait 0.05");
        }
        // The countdown shows 3, 2 and 1 at a reduced time scale, then returns to full speed with
        // the pause button back and the keys enabled.
        Assert.Equal(new[] { "3 0.2", "2 0.3", "1 0.3" }, countdown);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("pause", Game.pauseScript.pauseButton.image.sprite.name);
        Assert.NotNull(Shown("pauseButton"));
        Assert.Null(Shown("homeButton"));
        Assert.True(GameObject.Find("BallenaScript").GetComponent<BallenaScript>().keysEnabled);
    }

    [Fact]
    public void FaderClearsAtSceneStartAndFlashesOnRestart()
    {
        Start();
        var fader = GameObject.Find("screenFader").GetComponent<Image>();
        Assert.True(fader.enabled);
        Run("wait 5");
        Assert.False(fader.enabled);
        Assert.Equal(Color.clear, fader.color);

        // A restart over 1.5 turns the fader back on, and half a second in it is partly opaque.
        GameObject.Find("SceneFade").GetComponent<SceneFade>().Restart(1.5f);
        Run("wait 0.5");
        Assert.True(fader.enabled);
        Assert.InRange(fader.color.a, 0.1f, 0.9f);
    }
}
