// Stands in for the game's servers (PCubed and FenbeLio): cloud save, messages, leaderboards, tournaments, ghost replays,
// Facebook sign-in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriLor.PCubed;

/// <summary>
/// An in-process server that a test or the host fills with data. Requests answer on a later frame, after Latency
/// seconds, through the caller's coroutine; while not Online every answer is null, the error the callers handle.
/// </summary>
public static class GameServer
{
    public static bool Online = true;
    public static bool SignedIn = true;
    public static bool FacebookAvailable;
    public static string PushToken;
    public static float Latency;
    public static ConflictedCloudSave ServerSave;
    public static ConflictedCloudSave CloudSave;
    public static List<GameMessage> Messages = new List<GameMessage>();
    public static Board Leaderboard;
    public static List<List<Vector3>> Replays = new List<List<Vector3>>();

    /// <summary>The current tournament: its end, the scores by alias, and the prize tiers.</summary>
    public class Board
    {
        public string Id;
        public DateTime EndTime;
        public Dictionary<string, int> Scores = new Dictionary<string, int>();
        public List<RewardTier> Tiers = new List<RewardTier>();
    }

    public static void Reset()
    {
        Online = true;
        SignedIn = true;
        FacebookAvailable = false;
        PushToken = null;
        Latency = 0f;
        ServerSave = null;
        CloudSave = null;
        Messages = new List<GameMessage>();
        Leaderboard = null;
        Replays = new List<List<Vector3>>();
    }

    public static void Request<T>(MonoBehaviour caller, Func<T> answer, Action<T> onAnswer) where T : class
    {
        caller.StartCoroutine(Answer(answer, onAnswer));
    }

    private static IEnumerator Answer<T>(Func<T> answer, Action<T> onAnswer) where T : class
    {
        yield return new WaitForSeconds(Latency);
        onAnswer(Online ? answer() : null);
    }
}
