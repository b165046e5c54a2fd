/*
 * Draws a hunger bar of pills beside a food icon. It clones one template per colour (G, Y, O, R)
 * plus an N template for spent pills, so each slot holds five stacked clones. Awake must run
 * before Init, because Init needs the templates; Init then builds totalHunger slots, hides the
 * templates and fills the bar. SetHunger shows, in each slot, either the coloured clone for the
 * current level or the N clone, and makes the food icon shake while hunger is low.
 */
using UnityEngine;

public class HungerMeter : MonoBehaviour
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

	private GameObject[] m_pillsG;
	private GameObject[] m_pillsN;
	private GameObject[] m_pillsO;
	private GameObject[] m_pillsR;
	private GameObject[] m_pillsY;

	private OTTransformShake m_shake;

	public void Init( int totalHunger )
	{
		m_totalHunger = totalHunger;
		m_pillsG = new GameObject[m_totalHunger];
		m_pillsN = new GameObject[m_totalHunger];
		m_pillsO = new GameObject[m_totalHunger];
		m_pillsR = new GameObject[m_totalHunger];
		m_pillsY = new GameObject[m_totalHunger];

		for( int i = 0; i < m_totalHunger; ++i )
		{
			m_pillsG[i] = Instantiate( m_G.gameObject ) as GameObject;
			m_pillsN[i] = Instantiate( m_N.gameObject ) as GameObject;
			m_pillsO[i] = Instantiate( m_O.gameObject ) as GameObject;
			m_pillsR[i] = Instantiate( m_R.gameObject ) as GameObject;
			m_pillsY[i] = Instantiate( m_Y.gameObject ) as GameObject;

			m_pillsG[i].transform.parent = transform;
			m_pillsN[i].transform.parent = transform;
			m_pillsO[i].transform.parent = transform;
			m_pillsR[i].transform.parent = transform;
			m_pillsY[i].transform.parent = transform;

			m_pillsG[i].transform.localPosition = m_offset + (i * m_spacing);
			m_pillsN[i].transform.localPosition = m_offset + (i * m_spacing);
			m_pillsO[i].transform.localPosition = m_offset + (i * m_spacing);
			m_pillsR[i].transform.localPosition = m_offset + (i * m_spacing);
			m_pillsY[i].transform.localPosition = m_offset + (i * m_spacing);
			// The width sums the food icon's width from Awake plus each pill's rendered width and
			// gap. The bar is then placed at x = -3/16 of that total.
			m_totalWidth += m_pillsG[i].renderer.bounds.extents.x * 2 + m_spacing.x;
		}

		m_G.gameObject.SetActive( false );
		m_N.gameObject.SetActive( false );
		m_O.gameObject.SetActive( false );
		m_R.gameObject.SetActive( false );
		m_Y.gameObject.SetActive( false );
		SetHunger( m_totalHunger );
		transform.position = new Vector3( -m_totalWidth / 4 + m_totalWidth / 16, transform.position.y, transform.position.z );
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
		// Shakes only at or below a quarter, using integer division. With a total of 12 it shakes
		// for hunger 1 to 3, and never at 0.
		m_shake.SetAutoShake( hunger <= m_totalHunger / 4 && hunger != 0 );

		m_hunger = hunger;
		for( int i = 0; i < m_totalHunger; ++i )
		{
			// Every filled pill takes one colour from the overall fraction. With a total of 12,
			// hunger 9 gives 0.75, so all nine pills show Y, not G. Hunger 0 shows no coloured
			// pill.
			float curr = Mathf.Clamp01( (float)m_hunger / (float)m_totalHunger ); 

			m_pillsG[i].SetActive( i < m_hunger && curr > 0.75f && curr <= 1.00f );
			m_pillsY[i].SetActive( i < m_hunger && curr > 0.50f && curr <= 0.75f );
			m_pillsO[i].SetActive( i < m_hunger && curr > 0.25f && curr <= 0.50f );
			m_pillsR[i].SetActive( i < m_hunger && curr > 0.00f && curr <= 0.25f );

			m_pillsN[i].gameObject.SetActive( i >= m_hunger );
		}
	}
}
