// Stand-in for the Google Play Games sign-in and leaderboard service: a local player signs in at
// once, and each leaderboard keeps its best score for as long as the device (the data folder) is
// the same. No network, no accounts.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static bool signedIn;
        static readonly Dictionary<string, long> best = new Dictionary<string, long>();
        static Texture2D avatar;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>Makes this platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        internal static void NewDevice()
        {
            signedIn = false;
            best.Clear();
        }

        public ILocalUser localUser => this;
        public bool authenticated => signedIn;
        /// <summary>The setting GPG_USER, else the machine's user name.</summary>
        public string userName => signedIn ? Environment.GetEnvironmentVariable("GPG_USER") ?? Environment.UserName : "";
        /// <summary>A blank placeholder avatar while signed in.</summary>
        public Texture2D image => signedIn ? avatar ??= new Texture2D(96, 96) { name = "avatar" } : null;

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        public void SignOut() { signedIn = false; }

        /// <summary>Keeps the best score of each leaderboard; answers whether a player is signed in.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn && (!best.TryGetValue(board, out var old) || score > old)) best[board] = score;
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("leaderboard " + board + ": " + (best.TryGetValue(board, out var score) ? score.ToString() : "no score"));
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>Only for the namespace, which _gplay names.</summary>
    internal static class Namespace { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>Only for the namespace, which _gplay names.</summary>
    internal static class Namespace { }
}
