using UnityEngine;

/// <summary>
/// The game camera eases each frame toward its zoom, position and roll. Its Awake is inherited from
/// OTCameraBase, so FullScreen is taken in Start, after the aspect adjustment.
/// </summary>
public class OTGameCamera : OTCameraBase
{
	public enum eTranslateState
	{
		None,
		Idle,
		Player
	}

	private const float c_easeSpeed = 3.0f;

	private float m_fullScreen;
	private float m_finalZoom;
	private Vector3 m_startPosition;
	private eTranslateState m_translateState = eTranslateState.None;
	private bool m_isSpiralActive = false;
	private float m_roll = 0.0f;

	public float FullScreen { get { return m_fullScreen; } }
	public float FinalZoom { get { return m_finalZoom; } set { m_finalZoom = value; } }

	/// <summary>
	/// CameraPixelsX (128) pixels across is the whole screen; fewer zoom in.
	/// </summary>
	public int FinalZoomPixels { set { m_finalZoom = m_fullScreen * value / Constants.CameraPixelsX; } }

	void Start()
	{
		m_fullScreen = camera.orthographicSize;
		m_finalZoom = m_fullScreen;
		m_startPosition = transform.position;
	}

	void Update()
	{
		float ease = Mathf.Clamp01(Time.deltaTime * c_easeSpeed);
		camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, m_finalZoom, ease);

		// None leaves the camera where it is; the shark may be gone between games.
		Vector3 target = transform.position;
		if (m_translateState == eTranslateState.Idle)
		{
			target = m_startPosition;
		}
		else if (m_translateState == eTranslateState.Player && Game.INSTANCE.Player != null)
		{
			Vector3 playerPos = Game.INSTANCE.Player.transform.position;
			target = new Vector3(playerPos.x, playerPos.y, m_startPosition.z);
		}
		transform.position = Vector3.Lerp(transform.position, target, ease);

		if (m_isSpiralActive)
		{
			m_roll += Game.INSTANCE.GetCurrentWave().SpiralSpeed * Time.deltaTime;
			// Kept within half a turn, so easing back to 0 takes the short way.
			if (m_roll > 180.0f) m_roll -= 360.0f;
			if (m_roll < -180.0f) m_roll += 360.0f;
		}
		else
		{
			m_roll = Mathf.Lerp(m_roll, 0.0f, ease);
		}
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, m_roll);
	}

	public void SetTranslateState(eTranslateState state)
	{
		m_translateState = state;
	}

	public void SetSpiralActive(bool isActive)
	{
		m_isSpiralActive = isActive;
	}
}
