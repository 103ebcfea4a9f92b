// Plain stand-in for the Google Play Games service, which can't be had here: a local player signs
// in, reported scores are kept per leaderboard, and the board is printed as a player would see it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public static void Activate() => Social.Active = instance;

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bestScores[board] = Math.Max(score, bestScores.GetValueOrDefault(board, score));
            Console.WriteLine($"score {score} reported to {board}");
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in bestScores)
                Console.WriteLine($"leaderboard {board.Key} {board.Value}");
        }

        public void SignOut() => Console.WriteLine("signed out");
    }
}

// Named only by the first commit's delegates and AppStateClient.
namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}
