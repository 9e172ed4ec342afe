// Stand-in for Unity's Social API with Game Center and the Play Games plugin behind it: one local
// player who signs in at once, and leaderboards and achievements kept in memory. No game server
// runs here; Social.PutScore plays its part by putting another player's score on a board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class UserProfile : IUserProfile
    {
        public UserProfile(string id, string userName)
        {
            this.id = id;
            this.userName = userName;
        }

        public string id { get; }
        public string userName { get; }
    }

    public class LocalUser : UserProfile, ILocalUser
    {
        public LocalUser() : base("local", "Player")
        {
        }

        public bool authenticated { get; private set; }

        /// <summary>
        /// Signs in at once and always calls back true. On a device, Unity hands this to Game
        /// Center or the active social platform, which may fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: signed in");
            callback(true);
        }
    }

    public class Score : IScore
    {
        public Score(string userID, long value, int rank)
        {
            this.userID = userID;
            this.value = value;
            this.rank = rank;
        }

        public string userID { get; }
        public long value { get; }
        public int rank { get; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        /// <summary>
        /// No banner can be drawn here.
        /// </summary>
        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static LocalUser user = new LocalUser();
        private static readonly Dictionary<string, IUserProfile> profiles = new Dictionary<string, IUserProfile>();
        // Each board's best score per player id.
        private static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>
        /// Keeps the score in memory only and always calls back true, unlike Unity's ReportScore,
        /// which sends it to the platform, where it can fail.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " reported to " + board);
            profiles[user.id] = user;
            Put(board, user.id, score);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: progress " + progress + " reported to " + achievementID);
            Social.progress[achievementID] = progress;
            callback(true);
        }

        /// <summary>
        /// The board's scores, best first, ranked from 1.
        /// </summary>
        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            Dictionary<string, long> scores;
            boards.TryGetValue(board, out scores);
            callback((scores ?? new Dictionary<string, long>()).OrderByDescending(s => s.Value)
                .Select((s, i) => (IScore)new Score(s.Key, s.Value, i + 1)).ToArray());
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(userIDs.Where(profiles.ContainsKey).Select(id => profiles[id]).ToArray());
        }

        /// <summary>
        /// Only logs; Unity opens the platform's leaderboard screen.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboards shown");
        }

        /// <summary>
        /// Stand-in only: another player's score on a board, as the game server holds it; a null
        /// name leaves the player without a profile.
        /// </summary>
        public static void PutScore(string board, string userID, string userName, long score)
        {
            if (userName != null)
                profiles[userID] = new UserProfile(userID, userName);
            Put(board, userID, score);
        }

        private static void Put(string board, string userID, long score)
        {
            Dictionary<string, long> scores;
            if (!boards.TryGetValue(board, out scores))
                boards[board] = scores = new Dictionary<string, long>();
            long best;
            scores[userID] = scores.TryGetValue(userID, out best) ? Math.Max(best, score) : score;
        }

        internal static void Reset()
        {
            user = new LocalUser();
            profiles.Clear();
            boards.Clear();
            progress.Clear();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        /// <summary>
        /// Only logs; the Play Games plugin opens its leaderboard screen for that id.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("Play Games: leaderboard " + leaderboardId + " shown");
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games: achievements shown");
        }
    }
}
