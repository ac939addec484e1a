// Stand-in for the Google Play games and Facebook plug-ins: sign-in, leaderboard and share, logged.
using System.Collections.Generic;
using UnityEngine;

public static class GooglePlayManager {
    static readonly Dictionary<string, int> best = new Dictionary<string, int>();

    public static void Init() {
        Debug.Log("GooglePlay: signed in");
    }

    public static void PostScore(int score, string leaderboardId) {
        int old;
        if (!best.TryGetValue(leaderboardId, out old) || score > old) {
            best[leaderboardId] = score;
        }
        Debug.Log("GooglePlay: score " + score + " posted to " + leaderboardId);
    }

    public static void ShowLeaderboard(string leaderboardId) {
        int score;
        best.TryGetValue(leaderboardId, out score);
        Debug.Log("GooglePlay: leaderboard " + leaderboardId + " shown, best " + score);
    }
}

public class FB_Manager {
    public static readonly FB_Manager instance = new FB_Manager();

    public void ShareFaceBook() {
        Debug.Log("Facebook: shared " + Application.productName);
    }
}
