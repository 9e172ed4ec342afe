/*
 * Checks what the game reports to platform game services and how rivals from the high-score board
 * are used. Each test starts the host with a platform argument and drives it with text commands.
 * It then reads the captured log, the Social progress and the store utilities' static score
 * tables.
 */
using System.Collections.Generic;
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

        // The best score must appear in the log before the crash count. It is checked for first so
        // that a missing entry, index -1, cannot pass the position comparison below.
        var bestReported = log.ToString().IndexOf("score 60 reported to " + best);
        Assert.True(bestReported >= 0);
        Assert.True(log.ToString().IndexOf("score 1 reported to " + crashes) > bestReported);
        // At 60 points the white achievement reaches full progress, while bronze gets no entry at
        // all.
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
        // With a stored best of 5, 19 points show a record of 6, one above the best rather than
        // the score. Ann's name only appears once the score reaches her 20.
        Assert.Equal("NEW RECORD: 6!", Shown("player"));

        Run("score 1");
        Assert.Equal("#1 ANN", Shown("player"));
    }

    [Fact]
    public void NoMessageBeforeAnyBestIsStored()
    {
        Start("--rival", "Ann=3");
        Run("click startButton", "score 3");
        Assert.Equal("", Shown("player"));
    }

    [Theory]
    [InlineData("Android", Constants.ANDROID_LEADERBOARD_HIGH_SCORES)]
    [InlineData("IPhonePlayer", Constants.IOS_LEADERBOARD_HIGH_SCORES)]
    public void RivalTableKeepsTheFirstNamedRivalOfEachScoreAboveTheBest(string platform, string board)
    {
        var android = platform == "Android";
        // Both tables start as the same empty dictionary, so the null check proves that Start
        // reset the current platform's table.
        AppleStoreUtil.scores = GooglePlayServicesUtil.scores = new Dictionary<long, Player>();
        PlayerPrefs.SetInt(Constants.MAX_SCORE, 10);
        Start("--platform", platform);
        Assert.Null(android ? GooglePlayServicesUtil.scores : AppleStoreUtil.scores);

        // Ann's 5 is under the best of 10, Cid ties Bob's 30 but comes after him, and the 40 has
        // no name. Only Bob should remain, still at rank 2 behind the nameless 40.
        Social.PutScore(board, "a", "Ann", 5);
        Social.PutScore(board, "b", "Bob", 30);
        Social.PutScore(board, "c", "Cid", 30);
        Social.PutScore(board, "d", null, 40);
        if (android)
            GooglePlayServicesUtil.Authenticate();
        else
            AppleStoreUtil.Authenticate();
        var table = android ? GooglePlayServicesUtil.scores : AppleStoreUtil.scores;
        Assert.Equal(new long[] { 30 }, table.Keys);
        Assert.Equal("Bob", table[30].GetName());
        Assert.Equal(2, table[30].GetRank());
    }
}
