/*
 * Wraps Unity's Social API for Game Center. It signs the local user in, reports the high score and
 * the crash total to two leaderboards, reports achievement progress, opens the leaderboard UI and
 * caches rival scores. A successful sign-in is what starts the rival load, so scores stays unset
 * until Authenticate succeeds and both asynchronous loads have returned. Every method other than
 * Authenticate checks Social.localUser.authenticated before calling the platform.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;

public class AppleStoreUtil
{
    /// <summary>
    /// Rival entries keyed by score value; ScoresScripts reads it on iOS and tvOS. It is null after
    /// an empty leaderboard load and unset before the first load completes.
    /// </summary>
    public static Dictionary<long, Player> scores;

    // Authentication
    public static void Authenticate()
    {
        // Turns on the Game Center banner that appears when an achievement completes, before
        // sign-in starts.
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Authentication successful");
                // The rival load runs only from here, because GetScores does nothing useful until
                // the user is signed in.
                GetScores(Constants.IOS_LEADERBOARD_HIGH_SCORES);
            }
            else
                Debug.Log("Failed to authenticate");
        });
    }

    // Leaderboards
    public static void SetScore(long score, long crashes)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, Constants.IOS_LEADERBOARD_HIGH_SCORES, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Set leaderboard score successful" + " (" + Constants.IOS_LEADERBOARD_HIGH_SCORES +
                              ", " + score + ")");
                    // The crash total is sent only after the high score report succeeds, so a
                    // failed first report means neither value reaches the server.
                    SetScoreCrashes(crashes);
                }
                else
                    Debug.Log("Failed at set leaderboard score");
            });
        }
        else
            Debug.Log("Failed to authenticate at Set Score");
    }

    public static void SetScoreCrashes(long crashes)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(crashes, Constants.IOS_LEADERBOARD_CRASHES, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Set leaderboard score successful" + " (" +
                              Constants.IOS_LEADERBOARD_CRASHES + ", " + crashes + ")");
                }
                else
                    Debug.Log("Failed at set leaderboard score crashes");
            });
        }
        else
            Debug.Log("Failed to authenticate at Set Score Crashes");
    }

    // Achievements
    public static void SetAchievements(string achievementId, float percentage)
    {
        // Progress is fire-and-forget: the callback ignores the result.
        if (Social.localUser.authenticated)
            Social.ReportProgress(achievementId, percentage, success => { });
        else
        {
            Debug.Log("Failed to authenticate at Set Achievements");
            // Sign-in is started again, but the progress value from this call is not resent
            // afterwards.
            Authenticate();
        }
    }

    public static void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
            Social.ShowLeaderboardUI();
        else
        {
            Debug.Log("Failed to authenticate at Show Leaderboard");
            Authenticate();
        }
    }

    /// <summary>
    /// Two chained async loads: the leaderboard's scores first, then the profiles of the users who
    /// posted them, which supply the names stored in each Player.
    /// </summary>
    private static void GetScores(string leaderboard)
    {
        if (Social.localUser.authenticated)
        {
            Social.LoadScores(leaderboard, iScores =>
            {
                // The local best is read when the scores arrive, not when the load was requested.
                var playerMaxScore = CustomPlayerPrefs.GetInt(Constants.MAX_SCORE);

                if (iScores.Length > 0)
                {
                    var userIDs = new List<string>();
                    foreach (var score in iScores)
                    {
                        userIDs.Add(score.userID);
                    }

                    if (userIDs.Count > 0)
                    {
                        // Profiles come from a second asynchronous call, so scores is rebuilt only
                        // once this inner callback runs.
                        Social.LoadUsers(userIDs.ToArray(), iUserProfiles =>
                        {
                            // If no profiles come back, scores keeps whatever it held before.
                            if (iUserProfiles.Length > 0)
                            {
                                var users = new Dictionary<string, IUserProfile>();
                                foreach (var user in iUserProfiles)
                                {
                                    users.Add(user.id, user);
                                }

                                // A fresh table replaces the old one, so entries from an earlier
                                // load never linger.
                                scores = new Dictionary<long, Player>();
                                foreach (var iScore in iScores)
                                {
                                    // Strictly greater. With a local best of 40, a rival at 40 is
                                    // skipped and one at 41 is kept.
                                    if (iScore.value > playerMaxScore)
                                    {
                                        var player = new Player(iScore.value, iScore.rank,
                                            iScore.userID);

                                        IUserProfile user;
                                        users.TryGetValue(iScore.userID, out user);

                                        // Scores without a loaded profile are dropped. When two
                                        // users share a value, only the first one in leaderboard
                                        // order is kept, because the table holds one Player per
                                        // score.
                                        if (user != null && !scores.ContainsKey(iScore.value))
                                        {
                                            player.SetName(user.userName);
                                            scores.Add(iScore.value, player);
                                        }
                                    }
                                }
                            }
                        });
                    }
                }
                else
                    scores = null;
            });
        }
        else
            Debug.Log("Failed to authenticate at Get Scores");
    }
}
