/*
 * Wraps Unity's Social API, backed by the Google Play Games plugin on Android. It signs the user
 * in, reports the high score and then the crash total, reports achievement progress and builds a
 * table of rival scores. Sign-in success triggers the rival load, which chains a score query and a
 * profile query before filling scores. The leaderboard-by-id and achievements screens go through
 * PlayGamesPlatform.Instance directly rather than the generic Social calls. Any method needing a
 * signed-in user either only logs or starts Authenticate again, depending on the method.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

public class GooglePlayServicesUtil
{
    /// <summary>
    /// Rival scores above the local best, keyed by score value; null when the leaderboard is empty.
    /// ScoresScripts reads it on Android to announce rivals.
    /// </summary>
    public static Dictionary<long, Player> scores;

    // Authentication
    public static void Authenticate()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Authentication successful");
                // Only place the rival table is loaded, so a later improvement to the local best
                // does not rebuild it until the next sign-in.
                GetScores(Constants.ANDROID_LEADERBOARD_HIGH_SCORES);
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
            // The report uses the Play Games leaderboard identifier from Constants.
            Social.ReportScore(score, Constants.ANDROID_LEADERBOARD_HIGH_SCORES, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Set leaderboard score successful" + " (" + Constants.ANDROID_LEADERBOARD_HIGH_SCORES +
                              ", " + score + ")");
                    // Runs only inside the success branch: if the high score report fails, the
                    // crash total is never sent.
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
            Social.ReportScore(crashes, Constants.ANDROID_LEADERBOARD_CRASHES, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Set leaderboard score successful" + " (" +
                              Constants.ANDROID_LEADERBOARD_CRASHES + ", " + crashes + ")");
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
        // The result is ignored, and when signed out the progress is dropped while a new sign-in
        // starts.
        if (Social.localUser.authenticated)
            Social.ReportProgress(achievementId, percentage, success => { });
        else
        {
            Debug.Log("Failed to authenticate at Set Achievements");
            Authenticate();
        }
    }

    /// <summary>
    /// Opens the platform screen listing all leaderboards. The overload below opens one by
    /// identifier.
    /// </summary>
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

    public static void ShowLeaderboard(string leaderboard)
    {
        if (Social.localUser.authenticated)
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
        else
        {
            Debug.Log("Failed to authenticate at Show Leaderboard");
            Authenticate();
        }
    }

    public static void ShowAchievements()
    {
        // Shown only when signed in; otherwise the call turns into a sign-in attempt and nothing
        // is displayed.
        if (Social.localUser.authenticated)
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        else
        {
            Debug.Log("Failed to authenticate at Show Achievements");
            Authenticate();
        }
    }

    private static void GetScores(string leaderboard)
    {
        if (Social.localUser.authenticated)
        {
            Social.LoadScores(leaderboard, iScores =>
            {
                // The local best at the moment the scores arrive sets the cut-off for which rivals
                // are kept.
                var playerMaxScore = CustomPlayerPrefs.GetInt(Constants.MAX_SCORE);

                // An empty leaderboard sets scores to null, which ScoresScripts treats as having
                // no rivals.
                if (iScores.Length > 0)
                {
                    var userIDs = new List<string>();
                    foreach (var score in iScores)
                    {
                        userIDs.Add(score.userID);
                    }

                    if (userIDs.Count > 0)
                    {
                        // Names are not part of the score entries, so every collected user id is
                        // sent to a profile query.
                        Social.LoadUsers(userIDs.ToArray(), iUserProfiles =>
                        {
                            if (iUserProfiles.Length > 0)
                            {
                                // Lookup from user id to profile, so each score can find its name
                                // without scanning the profile array.
                                var users = new Dictionary<string, IUserProfile>();
                                foreach (var user in iUserProfiles)
                                {
                                    users.Add(user.id, user);
                                }

                                // Built only after profiles arrive. If the profile result is
                                // empty, the previous table stays in place.
                                scores = new Dictionary<long, Player>();
                                foreach (var iScore in iScores)
                                {
                                    // Example: with a local best of 25, scores 30 and 26 are kept
                                    // and 25 is not.
                                    if (iScore.value > playerMaxScore)
                                    {
                                        var player = new Player(iScore.value, iScore.rank,
                                            iScore.userID);

                                        IUserProfile user;
                                        users.TryGetValue(iScore.userID, out user);

                                        // An entry is kept only when its profile loaded. A later
                                        // entry with the same score value is ignored, leaving the
                                        // first one in leaderboard order.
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
