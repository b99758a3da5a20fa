/*
 * Keeps one persistent leaderboard object across scenes, authenticates the local user on Awake,
 * and forwards score reports and leaderboard display to Unity's Social API.
 */
using UnityEngine;


public class Leaderboards : MonoBehaviour
{
	public static Leaderboards Instance { get; private set; }

	int _highScore = 0;

	void Awake()
	{
		// singleton
		if (FindObjectsOfType<Leaderboards>().Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;

		DontDestroyOnLoad(gameObject);

		Social.localUser.Authenticate(onProcessAuthentication);
	}

	void onProcessAuthentication(bool success)
	{
		Debug.Log("Social connected: " + success);
		if (success)
		{
			_highScore = PlayerPrefs.GetInt("high_score", 0);
		}
	}

	public void ReportScore(int score)
	{
		Social.ReportScore(score, AndroidIDs.leaderboard_best_score, OnReportScore);
	}

	void OnReportScore(bool success)
	{
		Debug.Log("Report score success: " + success);
	}

	public void ShowLeaderboards()
	{
		Debug.Log("Show Leaderboard");
		Social.ShowLeaderboardUI();
	}
}
