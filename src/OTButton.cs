/*
 * Scales its object up to 1.12 when a touch rests over its own collider and back to 1 when none
 * does. Each LateUpdate casts a ray through the GUI camera for every touch, and the State setter
 * starts a 0.25 second tween only on an idle-to-hover or hover-to-idle change, so repeated frames
 * in the same state start no new tween.
 */
using UnityEngine;

// needs a BoxCollider attached
[ RequireComponent(typeof(BoxCollider)) ]   // this makes the script require a BoxCollider attached
public class OTButton : MonoBehaviour {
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
			// The old state is compared before it is overwritten, so setting the same state twice
			// triggers nothing.
			if(m_state == eState.idle && value == eState.hover ) {
				OnHover();
			}
			if(m_state == eState.hover && value == eState.idle ) {
				OnIdle();
			}
			m_state = value;
		}
	}

	void Start () {
	}
	
	void LateUpdate () {
		if(IsCursorAbove()) {
			State = eState.hover;
		} else {
			State = eState.idle;
		}
	}

	private bool IsCursorAbove() {
		for(int i = 0; i < Input.touchCount; i++) {
			if(IsCursorAbove(Input.GetTouch(i).position)) {
				return true;
			}
		}
		return false;
	}

	private bool IsCursorAbove(Vector3 v3Position) {
		RaycastHit hit;
		if( Physics.Raycast( OTCameras.INSTANCE.GUICamera.camera.ScreenPointToRay(v3Position), out hit) )
		{
			// The first collider along the ray is the one tested, so a nearer collider in front
			// blocks this button.
			return hit.collider.gameObject == gameObject;
		}
		return false;
	}

	private void OnHover() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.12f , "y", 1.12f , 
											   "time", 0.25f, "easetype", iTween.EaseType.easeInOutBack) );
	}

	private void OnIdle() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f , "y", 1.0f , 
											   "time", 0.25f, "easetype", iTween.EaseType.easeInOutBack) );
	}

	private void OnClick() {

	}
	
}
