// Stand-in for the Google Play sign-in, leaderboard and achievement service: each call prints what the service was asked.
using System;
using UnityEngine;

public class GooglePlayConnection
{
	public static readonly GooglePlayConnection instance = new GooglePlayConnection();

	public void connect() { Console.WriteLine("[google play] connect"); }

	public void disconnect() { Console.WriteLine("[google play] disconnect"); }
}

// Lives on its own object that survives scene loads; IsDestroyed tells when that object has gone.
public class GooglePlayManager : EventDispatcher
{
	static GooglePlayManager s_instance;

	public static bool IsDestroyed { get; private set; }

	public static GooglePlayManager instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("GooglePlayManager");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<GooglePlayManager>();
				IsDestroyed = false;
			}
			return s_instance;
		}
	}

	void OnDestroy()
	{
		if (s_instance == this)
			IsDestroyed = true;
	}

	public void showLeaderBoardsUI() { Console.WriteLine("[google play] show leaderboards"); }

	public void submitScore(string leaderboardId, int score)
	{
		Console.WriteLine("[google play] submit score " + score + " to " + leaderboardId);
		dispatch("score_submited");
	}

	public void showAchievementsUI() { Console.WriteLine("[google play] show achievements"); }

	public void reportAchievement(string achievementId) { Console.WriteLine("[google play] report achievement " + achievementId); }
}
