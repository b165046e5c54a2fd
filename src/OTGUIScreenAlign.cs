/*
 * Snaps an object to a screen edge or to the screen centre at Start, unless IsActive was cleared
 * first. GetFinalPosition converts a screen edge or midpoint to world space. It uses the GUI
 * camera while playing and the main camera in the editor. Only the axes whose alignment is set are
 * replaced, then the offset is added.
 */
using UnityEngine;

public class OTGUIScreenAlign : MonoBehaviour {
	public enum eVerticalAlign {
		none = -1,
		top,
		center,
		bottom,

		qty,
	}

	public enum eHorizontalAlign {
		none = -1,
		left,
		middle,
		right,

		qty,
	}

	public eVerticalAlign m_verticalAlign = eVerticalAlign.none;	
	public eHorizontalAlign m_horizontalAlign = eHorizontalAlign.none;
	public Vector3 m_offset = Vector3.zero;

	/// <summary>
	/// Read only in Start, so changing it afterwards does not move the object.
	/// </summary>
	private bool m_isActive = true;
	public bool IsActive {
		get {
			return m_isActive;
		}
		set {
			m_isActive = value;
		}
	}

	void Start () {
		if( IsActive )
		{
			UpdatePosition();
		}
	}
	
	public Vector3 GetFinalPosition() {
		// Axes left at none, and z in every case, keep the object's current values.
		Vector3 final = transform.position;
		
		switch( m_verticalAlign )
		{
		case eVerticalAlign.top:
			if( Application.isPlaying) {
				// Only y of the converted point is used, so the x passed in does not matter.
				final.y = OTCameras.INSTANCE.GUICamera.camera.ScreenToWorldPoint(new Vector3( 0, Screen.height)).y;
			} else {
				final.y = Camera.main.ScreenToWorldPoint(new Vector3( 0, Screen.height)).y;
			}
			break;
		case eVerticalAlign.center:
			if( Application.isPlaying) {
				final.y = OTCameras.INSTANCE.GUICamera.camera.ScreenToWorldPoint(new Vector3( 0, Screen.height/2f)).y;
			} else {
				final.y = Camera.main.ScreenToWorldPoint(new Vector3( 0, Screen.height/2f)).y;
			}
			break;
		case eVerticalAlign.bottom:
			if( Application.isPlaying) {
				final.y = OTCameras.INSTANCE.GUICamera.camera.ScreenToWorldPoint(new Vector3( 0, 0)).y;
			} else {
				final.y = Camera.main.ScreenToWorldPoint(new Vector3( 0, 0)).y;
			}
			break;
		}
		
		switch( m_horizontalAlign )
		{
		case eHorizontalAlign.left:
			if( Application.isPlaying) {
				// Only x of the converted point is used, so the y passed in does not matter.
				final.x = OTCameras.INSTANCE.GUICamera.camera.ScreenToWorldPoint(new Vector3( 0, 0)).x;
			} else {
				final.x = Camera.main.ScreenToWorldPoint(new Vector3( 0, 0)).x;
			}
			break;
		case eHorizontalAlign.middle:
			if( Application.isPlaying) {
				final.x = OTCameras.INSTANCE.GUICamera.camera.ScreenToWorldPoint(new Vector3( Screen.width/2f, 0)).x;
			} else {
				final.x = Camera.main.ScreenToWorldPoint(new Vector3( Screen.width/2f, 0)).x;
			}
			break;
		case eHorizontalAlign.right:
			if( Application.isPlaying) {
				final.x = OTCameras.INSTANCE.GUICamera.camera.ScreenToWorldPoint(new Vector3( Screen.width, 0)).x;
			} else {
				final.x = Camera.main.ScreenToWorldPoint(new Vector3( Screen.width, 0)).x;
			}
			break;
		}

		// Example: bottom alignment where the screen bottom maps to world y -5, with an offset of
		// (0, 1, 0), places the object at y -4.
		return (final + m_offset);
	}

	private void UpdatePosition() {
		transform.position = GetFinalPosition();
	}
}
