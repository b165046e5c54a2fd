/*
 * Holds the in-game HUD. At Awake it publishes itself as the static INSTANCE and looks up the
 * Score and Wave texts and the HungerPivot child, then hides both texts until SetUIVisible(true)
 * is called.
 */
using UnityEngine;

public class GameGUIManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other components can read INSTANCE from their Start onward.
	/// </summary>
	static GameGUIManager m_instance = null;
	public static GameGUIManager INSTANCE
	{
		get
		{
			return m_instance;
		}
	}
	private OTText m_score;
	private OTText m_wave;
	private Transform m_hungerPivot;

	public OTText ScoreText { get { return m_score; } set { m_score = value; } }
	public OTText WaveText { get { return m_wave; } set { m_wave = value; } }
	public Transform HungerPivot { get { return m_hungerPivot; } }

	void Awake()
	{
		m_instance = this;
		m_score = transform.FindChild( "Score" ).GetComponent<OTText>();
		m_wave = transform.FindChild( "Wave" ).GetComponent<OTText>();
		m_hungerPivot = transform.FindChild( "HungerPivot" );

		SetUIVisible( false );
	}

	public void SetUIVisible( bool isVisible )
	{
		m_score.gameObject.SetActive( isVisible );
		m_wave.gameObject.SetActive( isVisible );
	}
}
