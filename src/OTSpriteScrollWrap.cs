/*
 * Moves an object at a constant velocity each frame. Once it passes beyond orthographicSize plus
 * its own half-width on x, it jumps to the opposite side and the wrap delegate is called.
 */
using UnityEngine;

public class OTSpriteScrollWrap : MonoBehaviour {
	public delegate void OnWrap();
	public OnWrap m_onWrap;
	public Camera m_camera;
	public Vector3 m_scrollSpeed = Vector3.zero;

	void LateUpdate () {
		// Nothing moves until a camera is assigned; the bounds are measured around world x 0, not
		// around the camera's position.
		if(m_camera != null) {
			transform.position += m_scrollSpeed * Time.deltaTime;
			if(m_scrollSpeed.x > 0) {
				if(transform.position.x > m_camera.orthographicSize + renderer.bounds.extents.x) {
					// Example: orthographicSize 5 and half-width 2 send an object that passes x 7
					// back by 14, to just past x -7.
					transform.position = transform.position - Vector3.right*(m_camera.orthographicSize*2+renderer.bounds.extents.x*2);
					if(m_onWrap != null) {
						m_onWrap();
					}
				}
			}
			if(m_scrollSpeed.x < 0) {
				if(transform.position.x < -m_camera.orthographicSize - renderer.bounds.extents.x) {
					transform.position = transform.position + Vector3.right*(m_camera.orthographicSize*2+renderer.bounds.extents.x*2);
					if(m_onWrap != null) {
						m_onWrap();
					}
				}
			}
		}
	}
}
