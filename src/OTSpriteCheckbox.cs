/*
 * A touch checkbox that toggles between its "idle" and "active" children when a touch over it
 * reports Ended. It plays the check or uncheck sound for the new state and passes the new checked
 * value to a delegate. While the core is missing or the GUI or checkbox is locked, input is
 * ignored and the state is left as it is. Setting State from outside swaps the children but plays
 * no sound and calls no delegate.
 */
using UnityEngine;

// needs a BoxCollider attached
[ RequireComponent(typeof(BoxCollider)) ]   // this makes the script require a BoxCollider attached
public class OTSpriteCheckbox : MonoBehaviour {
	public GUISounds.eGUISound m_checkSound;
	public GUISounds.eGUISound m_uncheckSound = GUISounds.eGUISound.close;
	public delegate void delOnClick(bool isActive);
	private delOnClick m_onClick;

	public enum eState {
		idle,
		active,
	}
	
	private eState m_state = eState.idle;
	public eState State {
		get {
			return m_state;
		}
		set {
			eState prevState = m_state;
			m_state = value;
			if(prevState == eState.idle && value == eState.active ) {
				OnActive();
			}
			if(prevState == eState.active && value == eState.idle ) {
				OnIdle();
			}
		}
	}

	public OTSpriteCheckbox.delOnClick DelOnClick {
		set {
			m_onClick = value;
		}
	}

	private GameObject m_idle;
	private GameObject m_active;

	private bool m_isLocked = false;
	public bool IsLocked {
		set {
			m_isLocked = value;
		}
	}
	private Touch m_lastTouch;

	void Awake()
	{
		m_idle = transform.FindChild("idle").gameObject;
		m_active = transform.FindChild("active").gameObject;
		UpdateGraphics();
	}

	void LateUpdate () {
		if(OTCore.INSTANCE == null || OTCore.INSTANCE.GUI.IsGUILocked || m_isLocked )
		{
			return;
		}
		
		// The toggle happens in the same frame that the first touch found over the checkbox
		// reports Ended.
		if(IsCursorAbove() && m_lastTouch.phase == TouchPhase.Ended) {
			OnClick();
		}
	}
	
	public void SetColor(Color col) {
		m_idle.renderer.material.color = col;
		m_active.renderer.material.color = col;
	}
	
	public Color GetColor() {
		return m_idle.renderer.material.color;
	}
	
	private bool IsCursorAbove() {
		// Only the first touch whose ray hits the checkbox is kept in m_lastTouch.
		for(int i = 0; i < Input.touchCount; i++) {
			if(IsCursorAbove(Input.GetTouch(i).position)) {
				m_lastTouch = Input.GetTouch(i);
				return true;
			}
		}
		return false;
	}

	
	private bool IsCursorAbove(Vector3 v3Position) {
		RaycastHit hit;
		// Rays reach 256 units, and only a hit on this object's own transform counts.
		if( Physics.Raycast( OTCameras.INSTANCE.GUICamera.camera.ScreenPointToRay(v3Position), out hit, 256.0f) )
		{
			return hit.collider.transform == transform;
		}
		return false;
	}

	private void OnActive() {
		UpdateGraphics();
	}

	private void OnIdle() {
		UpdateGraphics();
	}

	private void UpdateGraphics() {
		m_active.SetActive(m_state == eState.active);
		m_idle.SetActive(m_state == eState.idle);
	}
	
	private void OnClick() {
		// The state flips before the sound and the delegate, so both see the new value; for
		// example, an idle box becomes active, plays m_checkSound and passes true.
		State = m_state == eState.active ? eState.idle : eState.active;
		Game.INSTANCE.Sounds.PlaySound(m_state == eState.active ? m_checkSound : m_uncheckSound);
		if(m_onClick != null) {
			m_onClick( m_state == eState.active );
		}
	}
}
