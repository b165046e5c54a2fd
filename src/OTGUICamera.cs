/*
 * Camera type used for the GUI camera; all its setup comes from OTCameraBase.
 */
using UnityEngine;

public class OTGUICamera : OTCameraBase
{
	void Start() {
	
	}
}
