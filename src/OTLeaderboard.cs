/*
 * Shows the Google Play leaderboard screen and submits scores, calling SetGUILocked(true, 1.0f)
 * before each request. A listener for "score_submited" is added in Start and removed on destroy.
 */
using UnityEngine;

public class OTLeaderboard : MonoBehaviour
{
	void Start() 
	{
		// The event name must match the manager's spelling exactly.
		GooglePlayManager.instance.addEventListener("score_submited", OnScoreSubmited);
	}

	void OnDestroy()
	{
		// Skips removal once the manager is gone, since its instance can't be reached then.
		if(!GooglePlayManager.IsDestroyed)
			GooglePlayManager.instance.removeEventListener("score_submited", OnScoreSubmited);
	}

    public void Show() 
    {
		OTCore.INSTANCE.GUI.SetGUILocked(true, 1.0f);
		GooglePlayManager.instance.showLeaderBoardsUI();
    }

    public void SubmitScore(string leaderboardName, int score) 
    {
        OTCore.INSTANCE.GUI.SetGUILocked(true, 1.0f);
        GooglePlayManager.instance.submitScore(leaderboardName, score);
    }

	private void OnScoreSubmited(CEvent e)
	{

	}


}
