using UnityEngine;

/// <summary>
/// The banner ad. Once IsActive is false the banner stays hidden.
/// </summary>
public class OTAds : MonoBehaviour
{
	public enum eState
	{
		Hide,
		Show
	}

	private bool m_isActive = true;
	private eState m_state = eState.Hide;

	public bool IsActive {
		get {
			return m_isActive;
		}
		set {
			m_isActive = value;
			if( !m_isActive )
			{
				AdService.HideBanner();
			}
		}
	}

	public eState State {
		get {
			return m_state;
		}
		set {
			m_state = value;
			if( m_state == eState.Show && m_isActive )
			{
				AdService.ShowBanner(Constants.AdMobBannerAdUnitId);
			}
			else
			{
				AdService.HideBanner();
			}
		}
	}
}
