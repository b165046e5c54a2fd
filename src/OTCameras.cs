/*
 * Finds the GUI and game cameras as named children during Awake and publishes itself through a
 * static instance, so other scripts reach them through OTCameras.INSTANCE. The instance stays null
 * until Awake runs, and a later Awake replaces it.
 */
using UnityEngine;

public class OTCameras : MonoBehaviour
{
	public const string c_guiCameraName = "GUICamera";
	public const string c_gameCameraName = "GameCamera";

	private static OTCameras m_instance = null;
	public static OTCameras INSTANCE {
		get {
			return m_instance;
		}
	}
	
	/// <summary>
	/// Sized by eCameraType.qty and indexed by casting eCameraType values.
	/// </summary>
	private OTCameraBase[] m_arCameras = new OTCameraBase[(int)eCameraType.qty];

	public OTGameCamera GameCamera {
		get {
			return (OTGameCamera)m_arCameras[(int)eCameraType.game];
		}
	}

	public OTGUICamera GUICamera {
		get {
			return (OTGUICamera)m_arCameras[(int)eCameraType.gui];
		}
	}

	void Awake()
	{
		m_instance = this;
		m_arCameras[(int)eCameraType.gui] = transform.FindChild( c_guiCameraName ).GetComponent<OTCameraBase>();
		m_arCameras[(int)eCameraType.game] = transform.FindChild( c_gameCameraName ).GetComponent<OTCameraBase>();
	}

	public Camera GetCamera(eCameraType type)
	{
		return m_arCameras[(int)type].camera;
	}

	/// <summary>
	/// Keeps the highest depth among the enabled cameras; because the comparison is strict, the
	/// earliest camera in the list wins a tie.
	/// </summary>
	public static Camera GetTopCamera()
	{
		Camera topCamera = Camera.allCameras[0];
		for(int i = 1; i < Camera.allCameras.Length; i++)
		{
			if(Camera.allCameras[i].depth > topCamera.depth)
			{
				topCamera = Camera.allCameras[i];
			}
		}
		return topCamera;
	}
}
