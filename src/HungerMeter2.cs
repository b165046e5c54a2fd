/*
 * A variant of the pill bar in which each slot's colour is fixed when Init clones it, so the bar
 * is green at the full end and red at the low end. Awake finds the templates and the food icon.
 * Init must run after Awake and after GameGUIManager has set its INSTANCE. It builds one coloured
 * clone and one N clone per slot and moves the bar to the HUD's hunger pivot.
 */
using UnityEngine;

public class HungerMeter2 : MonoBehaviour
{
	private const float c_shakeDelta = 0.01f;

	private int m_totalHunger;
	private int m_hunger;
	private Vector3 m_offset = new Vector3( 0.16f, 0.0f, 0.0f );
	private Vector3 m_spacing = new Vector3( 0.05f, 0.0f, 0.0f );
	private float m_totalWidth;

	private Transform m_G;
	private Transform m_N;
	private Transform m_O;
	private Transform m_R;
	private Transform m_Y;

	private GameObject[] m_pills;
	private GameObject[] m_pillsN;

	private OTTransformShake m_shake;

	public void Init( int totalHunger )
	{
		m_totalHunger = totalHunger;
		m_pills = new GameObject[m_totalHunger];
		m_pillsN = new GameObject[m_totalHunger];

		for( int i = 0; i < m_totalHunger; ++i )
		{
			// The colour is chosen by the slot's own position. With a total of 12, slots 0-2 give
			// at most 0.25 and are R, slots 3-5 are O, 6-8 are Y and 9-11 are G.
			float curr = Mathf.Clamp01( (float)(i + 1) / (float)m_totalHunger ); 
			
			if( curr > 0.75f && curr <= 1.00f )
			{
				m_pills[i] = Instantiate( m_G.gameObject ) as GameObject;
			}
			else if( curr > 0.50f && curr <= 0.75f )
			{
				m_pills[i] = Instantiate( m_Y.gameObject ) as GameObject;
			}
			else if( curr > 0.25f && curr <= 0.50f )
			{
				m_pills[i] = Instantiate( m_O.gameObject ) as GameObject;
			}
			else
			{
				m_pills[i] = Instantiate( m_R.gameObject ) as GameObject;
			}
			m_pillsN[i] = Instantiate( m_N.gameObject ) as GameObject;

			m_pills[i].transform.parent = transform;
			m_pillsN[i].transform.parent = transform;

			m_pills[i].transform.localPosition = m_offset + (i * m_spacing);
			m_pillsN[i].transform.localPosition = m_offset + (i * m_spacing);
			m_totalWidth += m_pills[i].renderer.bounds.extents.x * 2 + m_spacing.x;
		}

		m_G.gameObject.SetActive( false );
		m_N.gameObject.SetActive( false );
		m_O.gameObject.SetActive( false );
		m_R.gameObject.SetActive( false );
		m_Y.gameObject.SetActive( false );
		SetHunger( m_totalHunger );
		transform.position = GameGUIManager.INSTANCE.HungerPivot.position;
	}
	void Awake()
	{
		m_G = transform.FindChild( "G" );
		m_N = transform.FindChild( "N" );
		m_O = transform.FindChild( "O" );
		m_R = transform.FindChild( "R" );
		m_Y = transform.FindChild( "Y" );

		Transform foodIcon = transform.FindChild( "FoodIcon" );
		m_shake = foodIcon.GetComponent<OTTransformShake>();
		m_shake.ShakeDelta = new Vector3( c_shakeDelta, c_shakeDelta, 0.0f );
		m_totalWidth += foodIcon.renderer.bounds.extents.x * 2;
	}
	public void SetHunger( int hunger )
	{
		m_shake.SetAutoShake( hunger <= m_totalHunger / 4 && hunger != 0 );

		m_hunger = hunger;
		for( int i = 0; i < m_totalHunger; ++i )
		{
			// The first hunger slots show their coloured pill and the rest show the N pill. A
			// hunger above the total simply fills every slot.
			m_pills[i].gameObject.SetActive( i < m_hunger );
			m_pillsN[i].gameObject.SetActive( i >= m_hunger );
		}
	}
}
