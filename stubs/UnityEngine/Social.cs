// Stand-in for the platform's leaderboards and achievements behind Unity's Social API: it keeps what is
// reported while the program runs and prints what its screens would show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static readonly List<string> achievements = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.TryGetValue(board, out long best) || score > best)
            {
                scores[board] = score;
            }
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (progress >= 100 && !achievements.Contains(achievementId))
            {
                achievements.Add(achievementId);
            }
            callback?.Invoke(true);
        }

        // All boards, or the one named (as the platform's plug-in does with a board id).
        public static void ShowLeaderboardUI(string board = null)
        {
            var shown = scores.Where(s => board == null || s.Key == board).Select(s => s.Key + " " + s.Value).ToList();
            Engine.Print("leaderboard " + (board ?? "all") + ": " + (shown.Count > 0 ? string.Join(", ", shown) : "no scores"));
        }

        public static void ShowAchievementsUI()
        {
            Engine.Print("achievements: " + (achievements.Count > 0 ? string.Join(", ", achievements) : "none unlocked"));
        }

        internal static void Clear()
        {
            scores.Clear();
            achievements.Clear();
        }
    }
}
