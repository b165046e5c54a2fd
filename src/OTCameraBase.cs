using UnityEngine;

// this is attached to each camera

public class OTCameraBase : MonoBehaviour
{	
	void Awake() {
		// Basically fov/orthogarphic size are divided to guarantee a minimum "vision" for
		// each camera no matter what the aspect ratio is
		if( camera.isOrthoGraphic)
		{
			// Dividing by aspect when it is below 1 keeps the horizontal view, e.g. size 5 at
			// aspect 0.5 becomes 10; wider screens keep it as set.
			camera.orthographicSize = camera.orthographicSize/Mathf.Min(camera.aspect ,1);
		}
		else
		{
			camera.fieldOfView = camera.fieldOfView/Mathf.Min(camera.aspect ,1);
		}
	}
}
