// Stand-in for UnityEngine.Social, the phone's leaderboard service: signing in succeeds, a reported
// score is kept as that board's best if it beats it, and the leaderboard UI is printed.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool signedIn;

            public void Authenticate(Action<bool> callback)
            {
                signedIn = true;
                if (callback != null) callback(true);
            }

            public bool authenticated
            {
                get { return signedIn; }
            }
        }

        static LocalUser user = new LocalUser();

        /// <summary>Stand-in record: each leaderboard's best reported score, by board id.</summary>
        public static readonly Dictionary<string, long> Boards = new Dictionary<string, long>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>Keeps the score as the board's best if it is higher. As the platform does, this
        /// fails (callback false) while the local user is not signed in.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.signedIn)
            {
                Debug.LogError("ReportScore: the local user is not authenticated");
                if (callback != null) callback(false);
                return;
            }
            long best;
            if (!Boards.TryGetValue(board, out best) || score > best) Boards[board] = score;
            if (callback != null) callback(true);
        }

        /// <summary>Prints every board with its best score on standard output.</summary>
        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:");
            foreach (var pair in Boards) Console.WriteLine("  " + pair.Key + ": " + pair.Value);
        }

        internal static void ResetStandIn()
        {
            user = new LocalUser();
            Boards.Clear();
        }
    }
}
