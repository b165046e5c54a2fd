using UnityEngine;

/// <summary>
/// Reports achievements to Google Play and opens its achievements screen.
/// </summary>
public class OTAchievement : MonoBehaviour
{
	public void Show()
	{
		// Locks the GUI for one second while the native achievements screen opens.
		OTCore.INSTANCE.GUI.SetGUILocked(true, 1.0f);
		GooglePlayManager.instance.showAchievementsUI();
	}

	public void ReportAchievement(string achievementId)
	{
		GooglePlayManager.instance.reportAchievement(achievementId);
	}
}
