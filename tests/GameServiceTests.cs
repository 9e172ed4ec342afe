using UnityEngine;
using Xunit;

public class GameServiceTests : GameTest
{
    [Theory]
    [InlineData("Android", Constants.ANDROID_LEADERBOARD_HIGH_SCORES, Constants.ANDROID_LEADERBOARD_CRASHES, Constants.ANDROID_ACHIEVEMENT_WHITE, Constants.ANDROID_ACHIEVEMENT_BRONZE)]
    [InlineData("IPhonePlayer", Constants.IOS_LEADERBOARD_HIGH_SCORES, Constants.IOS_LEADERBOARD_CRASHES, Constants.IOS_ACHIEVEMENT_WHITE, Constants.IOS_ACHIEVEMENT_BRONZE)]
    public void GameOverReportsTheBestTheCrashesAndTheAchievements(string platform, string best, string crashes, string white, string bronze)
    {
        Start("--platform", platform);
        Run("click startButton", "score 60", "crash", "wait 2");

        var bestReported = log.ToString().IndexOf("score 60 reported to " + best);
        Assert.True(bestReported >= 0);
        Assert.True(log.ToString().IndexOf("score 1 reported to " + crashes) > bestReported);
        Assert.Equal(100.0, Social.progress[white]);
        Assert.False(Social.progress.ContainsKey(bronze));
    }

    [Theory]
    [InlineData("Android")]
    [InlineData("tvOS")]
    public void RivalIsAnnouncedAtTheirScore(string platform)
    {
        PlayerPrefs.SetInt(Constants.MAX_SCORE, 5);
        Start("--platform", platform, "--rival", "Ann=20");
        Run("click startButton", "score 19");
        Assert.Equal("NEW RECORD: 6!", Shown("player"));

        Run("score 1");
        Assert.Equal("#1 ANN", Shown("player"));
    }
}
