/*
 * Shows a text message on a tappable object in front of the top camera. ShowMessage builds the
 * object on a reserved layer with a collider. Update removes it when it is tapped while its camera
 * is still topmost, or once its lifetime runs out.
 */
using UnityEngine;

public class OTDebugMessage : MonoBehaviour
{
	private const int DEBUG_LAYER = 31;
	
	public Camera cam;
	/// <summary>
	/// Seconds left to live; Infinity means it stays until tapped.
	/// </summary>
	public float ttl = Mathf.Infinity;
	
	// Use this for initialization
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update()
	{
		if (ttl != Mathf.Infinity)
		{
			ttl -= Time.deltaTime;
		}
		
		// Destroys the message when it is tapped while its camera still has the top camera's
		// depth, or when its lifetime has run out.
		if ((cam != null && cam.depth == OTCameras.GetTopCamera().depth && OTPhysicsHelper.HasLayerTapped(cam, DEBUG_LAYER))
		    || (ttl <= 0))
		{
			Destroy(gameObject);
		}
	}

	public static void ShowMessage(string message, float ttl = Mathf.Infinity)
	{
		GameObject go = new GameObject("OTDebugMessage");
		// The reserved layer lets the tap raycast hit only debug messages.
		go.layer = DEBUG_LAYER;
		go.AddComponent<TextMesh>().text = message;
		go.AddComponent<BoxCollider>();
		OTDebugMessage debugMessage = go.AddComponent<OTDebugMessage>();
		debugMessage.ttl = ttl;
		debugMessage.cam = OTCameras.GetTopCamera();
		// Placed one unit forward from the camera.
		go.transform.position = debugMessage.cam.transform.position + Vector3.forward;
	}
}
