/*
 * Counts survival points and writes the score text: the points in survival mode, or the number of
 * projectiles still in flight in mission mode. It also reports achievements when asked. Player
 * calls OnPoint on each bite and OnWaveEnd to blank the text; OnMiss and OnWaveStart have empty
 * bodies.
 */
using UnityEngine;

public class PlayerScore : MonoBehaviour
{
	/// <summary>
	/// Exposed as long, though the count is stored as an int.
	/// </summary>
	public long Score
	{
		get
		{
			return m_score;
		}
	}

	int m_score;

	public void OnPoint()
	{
		m_score++;

		UpdateText();
	}

	public void OnMiss()
	{
	}

	public void OnWaveEnd()
	{
		GameGUIManager.INSTANCE.ScoreText.Text = string.Empty;
	}

	public void OnWaveStart()
	{
	}

    public void CheckAchievements()
    {
        if (Game.INSTANCE.Mode == Game.eMode.survival)
        {
            // Each threshold is checked on its own, so a score past several of them reports all of
            // those achievements on every call.
            if (m_score >= Constants.GoldBowlPts)
            {
                OTCore.INSTANCE.Achievement.ReportAchievement(Constants.AchievementGoldBowl);
            }
            if (m_score >= Constants.GoldCupPts)
            {
                OTCore.INSTANCE.Achievement.ReportAchievement(Constants.AchievementGoldCup);
            }
            if (m_score >= Constants.GoldTrophyPts)
            {
                OTCore.INSTANCE.Achievement.ReportAchievement(Constants.AchievementGoldTrophy);
            }
            if (m_score >= Constants.SharkTrophyPts)
            {
                OTCore.INSTANCE.Achievement.ReportAchievement(Constants.AchievementShark);
            }
        }
        else if (Game.INSTANCE.Mode == Game.eMode.mission)
        {
            bool isAllCompleted = true;
            bool isAllPerfected = true;
            // Any mission at 0 percent stops the loop and rules out both achievements; any other
            // value besides 100 rules out only perfection. For example, percents 100, 50, 100
            // count as all completed but not all perfected.
            for (int i = 0; i < Constants.NB_MISSIONS; ++i)
            {
                if(Game.INSTANCE.GameData.GetMissionPercent(i) == 0)
                {
                    isAllCompleted = false;
                    isAllPerfected = false;
                    break;
                }
                else if (Game.INSTANCE.GameData.GetMissionPercent(i) != 100 && isAllPerfected)
                {
                    isAllPerfected = false;
                }
            }
            
            if(isAllCompleted)
            {
                OTCore.INSTANCE.Achievement.ReportAchievement(Constants.AchievementAllComplete);
            }
            if(isAllPerfected)
            {
                OTCore.INSTANCE.Achievement.ReportAchievement(Constants.AchievementAllPerfect);
            }
        }
    }

	public void UpdateText()
	{
        // The same text field shows points in survival mode and EnemyManager's active projectile
        // count in every other mode.
        if(Game.INSTANCE.Mode == Game.eMode.survival)
            GameGUIManager.INSTANCE.ScoreText.Text = m_score.ToString();
        else
            GameGUIManager.INSTANCE.ScoreText.Text = Game.INSTANCE.EnemyManager.NbActiveProjectiles.ToString();
	}
}
