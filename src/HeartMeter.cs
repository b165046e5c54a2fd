/*
 * Shows a row of six heart icons spaced out from the HUD's hunger pivot, each switching between
 * full, half and empty children, to represent a hunger value of 0 to 12 at two points per heart.
 * Start builds the icons from a prefab, using GameGUIManager.INSTANCE, and draws the current
 * value. SetHungerState shakes an icon whenever its state changes. SetVisible hides or shows every
 * icon while keeping its stored state.
 */
using UnityEngine;

public class HeartMeter : MonoBehaviour
{
	private const float c_shakeDelta = 0.02f;
	private const float c_shakeTime = 0.5f;
	private const int c_totalHunger = 12;

	private Vector3 c_lettuceSpacing = new Vector3(0.18f, 0.0f, 0.0f);
	private int m_hunger = c_totalHunger;
	
	private GameObject[] m_arHungerIcons = new GameObject[6];
	private GameObject[] m_arFullIcons = new GameObject[6];
	private GameObject[] m_arHalfIcons = new GameObject[6];
	private GameObject[] m_arEmptyIcons = new GameObject[6];
	private OTTransformShake[] m_arShakes = new OTTransformShake[6];
	/// <summary>
	/// Starts as all empty, the enum's zero value, so the first UpdateHungerGUI counts each
	/// non-empty heart as a change and shakes it.
	/// </summary>
	private eHungerState[] m_arHungerStates = new eHungerState[6];

	void Start()
	{
		for( int i = 0; i < 6; ++i )
		{
			m_arHungerIcons[i] = Instantiate( Resources.Load( "Prefabs/Heart" ) ) as GameObject;
			m_arHungerIcons[i].transform.position = GameGUIManager.INSTANCE.HungerPivot.position + c_lettuceSpacing * i;
			m_arFullIcons[i] = m_arHungerIcons[i].transform.FindChild( "full" ).gameObject;
			m_arHalfIcons[i] = m_arHungerIcons[i].transform.FindChild( "half" ).gameObject;
			m_arEmptyIcons[i] = m_arHungerIcons[i].transform.FindChild( "empty" ).gameObject;

			m_arShakes[i] = m_arHungerIcons[i].GetComponent<OTTransformShake>();
			m_arShakes[i].ShakeDelta = new Vector3( c_shakeDelta, c_shakeDelta, 0.0f );
		}
		
		UpdateHungerGUI();
	}
	void OnDestroy()
	{
		for( int i = 0; i < 6; ++i )
		{
			m_arFullIcons[i] = null;
			m_arHalfIcons[i] = null;
			m_arEmptyIcons[i] = null;
			Destroy( m_arHungerIcons[i] );
		}
	}
	void Update()
	{

	}
	public void SetVisible( bool isVisible )
	{
		for( int i = 0; i < 6; ++i )
		{
			m_arFullIcons[i].SetActive( isVisible && m_arHungerStates[i] == eHungerState.full );
			m_arHalfIcons[i].SetActive( isVisible && m_arHungerStates[i] == eHungerState.half );
			m_arEmptyIcons[i].SetActive( isVisible && m_arHungerStates[i] == eHungerState.empty );
		}
	}
	private void UpdateHungerGUI()
	{
		for( int i = 0; i < 6; ++i )
		{
			// Heart i is full at 2(i+1) points or more and half at one point less. For example,
			// hunger 7 makes hearts 0 to 2 full, heart 3 half, and hearts 4 and 5 empty.
			if( m_hunger >= (i + 1) * 2 )
			{
				SetHungerState( i, eHungerState.full );
			}
			else if( m_hunger >= (i + 1) * 2 - 1 )
			{
				SetHungerState( i, eHungerState.half );
			}
			else
			{
				SetHungerState( i, eHungerState.empty );
			}
		}
	}
	private void SetHungerState( int iconIndex, eHungerState hunger )
	{
		if( m_arHungerStates[iconIndex] != hunger )
		{
			m_arShakes[iconIndex].Shake();
			m_arFullIcons[iconIndex].SetActive( hunger == eHungerState.full );
			m_arHalfIcons[iconIndex].SetActive( hunger == eHungerState.half );
			m_arEmptyIcons[iconIndex].SetActive( hunger == eHungerState.empty );
			m_arHungerStates[iconIndex] = hunger;
		}
	}
	private enum eHungerState
	{
		empty,
		half,
		full
	}
}
