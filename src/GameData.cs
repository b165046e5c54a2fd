/*
 * Holds the persistent player data: the survival high score, the tutorial, no-ads and top-hat
 * flags, and one completion percentage per mission. The constructor creates the per-mission
 * entries and loads everything, and Save and Reset treat every entry the same way.
 */
using UnityEngine;

public class GameData
{
  public PrefInt HighSurvivalScore = new PrefInt("HighSurvivalScore", 0);
  public PrefBool SawTutorial = new PrefBool("SawTutorial", false);
  public PrefBool HasNoAds = new PrefBool("HasNoAds", false);
  public PrefBool HasTopHat = new PrefBool("HasTopHate", false);

  /// <summary>
  /// One entry per mission, indexed by mission id from 0 to NB_MISSIONS - 1.
  /// </summary>
  private PrefInt[] m_arMissionPercent = new PrefInt[Constants.NB_MISSIONS];

  public GameData()
  {
    // Create prefences
    for (int i = 0; i < Constants.NB_MISSIONS; i++)
    {
      m_arMissionPercent[i] = new PrefInt(i.ToString("mission_{0}_percent"), 0);
    }
    Load();
  }

  /// <summary>
  /// True only when every mission is at exactly 100; any other value, above or below, returns
  /// false.
  /// </summary>
  public bool IsGamePerfect()
  {
    for (int i = 0; i < Constants.NB_MISSIONS; i++)
    {
      if (m_arMissionPercent[i].Value != 100)
        return false;
    }

    return true;
  }

  /// <summary>
  /// missionId must be in the range 0 to NB_MISSIONS - 1.
  /// </summary>
  public void SetMissionPercent(int missionId, int percent)
  {
    m_arMissionPercent[missionId].Value = percent;
  }

  public int GetMissionPercent(int missionId)
  {
    return m_arMissionPercent[missionId].Value;
  }

  private void Load()
  {
    // Load Preferences    
    HighSurvivalScore.Load();
    SawTutorial.Load();
    HasNoAds.Load();
    HasTopHat.Load();

    for (int i = 0; i < Constants.NB_MISSIONS; i++)
    {
      m_arMissionPercent[i].Load();
    }
  }

  public void Save()
  {
    HighSurvivalScore.Save();
    SawTutorial.Save();
    HasNoAds.Save();
    HasTopHat.Save();

    for (int i = 0; i < Constants.NB_MISSIONS; i++)
    {
      m_arMissionPercent[i].Save();
    }
  }

  public void Reset()
  {
    HighSurvivalScore.Reset();
    SawTutorial.Reset();
    HasNoAds.Reset();
    HasTopHat.Reset();

    for (int i = 0; i < Constants.NB_MISSIONS; i++)
    {
      m_arMissionPercent[i].Reset();
    }
  }
}
