/*
 * A touch button that shows its "idle" or "hover" child, plays a sound and calls a delegate when a
 * touch over it ends. Each LateUpdate forces idle while the core instance is missing or the GUI or
 * button is locked. Otherwise it fires a click if the touch saved on the previous frame ended over
 * the hovered button, then raycasts the touches to pick the new state.
 */
using UnityEngine;

// needs a BoxCollider attached
[ RequireComponent(typeof(BoxCollider)) ]   // this makes the script require a BoxCollider attached
public class OTSpriteButton : MonoBehaviour {
	public GUISounds.eGUISound m_sound;
	public delegate void delOnClick();
	private delOnClick m_onClick;

	public enum eState {
		idle,
		hover,
	}
	
	private eState m_state = eState.idle;
	private eState State {
		get {
			return m_state;
		}
		set {
			// The new value is stored before OnHover or OnIdle run, because UpdateGraphics reads
			// m_state.
			eState prevState = m_state;
			m_state = value;
			if(prevState == eState.idle && value == eState.hover ) {
				OnHover();
			}
			if(prevState == eState.hover && value == eState.idle ) {
				OnIdle();
			}
		}
	}

	public OTSpriteButton.delOnClick DelOnClick {
		set {
			m_onClick = value;
		}
	}

	private GameObject m_idle;
	private GameObject m_hover;

	private bool m_hadTouch = false;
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
		m_hover = transform.FindChild("hover").gameObject;
		UpdateGraphics();
	}

	void LateUpdate () {
		if(OTCore.INSTANCE == null || OTCore.INSTANCE.GUI.IsGUILocked || m_isLocked )
		{
			State = eState.idle;
			return;
		}
		
		// m_lastTouch and m_hadTouch come from the previous frame's check. A click therefore fires
		// one frame after a touch over the button reports Ended, and only if the button was
		// hovered then.
		if( State == eState.hover &&
		   	m_hadTouch && m_lastTouch.phase == TouchPhase.Ended
		   ) {
			OnClick();
		}
		
		if(IsCursorAbove()) {
			State = eState.hover;
		} else {
			State = eState.idle;
		}
	}

	public void SetColor(Color col) {
		m_idle.renderer.material.color = col;
		m_hover.renderer.material.color = col;
	}

	public Color GetColor() {
		return m_idle.renderer.material.color;
	}

	private bool IsCursorAbove() {
		// Cleared on every call, so m_hadTouch is true only when a touch hit the button this
		// frame.
		m_hadTouch = false;
		for(int i = 0; i < Input.touchCount; i++) {
			if(IsCursorAbove(Input.GetTouch(i).position)) {
				// Only the first touch that hits the button is stored.
				m_lastTouch = Input.GetTouch(i);
				m_hadTouch = true;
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


	private void OnHover() {
		UpdateGraphics();
	}

	private void OnIdle() {
		UpdateGraphics();
	}

	private void UpdateGraphics() {
		// Exactly one of the two children is shown, matching the current state.
		m_hover.SetActive(m_state == eState.hover);
		m_idle.SetActive(m_state == eState.idle);
	}
	
	private void OnClick() {
		Game.INSTANCE.Sounds.PlaySound(m_sound);
		if(m_onClick != null) {
			m_onClick();
		}
	}
	
}
