/*
 * Reports whether a left click or the first touch started this frame on a collider in a given
 * layer.
 */
using UnityEngine;

public class OTPhysicsHelper
{
	/// <summary>
	/// Rays reach 100 units; the mask 1&lt;&lt;layer picks the single layer, so layer 31 sets bit
	/// 31.
	/// </summary>
	public static bool HasLayerTapped(Camera cam, int layer)
	{
		//Touch or Click
		return ((Input.GetMouseButtonDown(0) && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), 100, 1<<layer))
		|| (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began &&
			Physics.Raycast(cam.ScreenPointToRay(Input.GetTouch(0).position), 100, 1<<layer)));
	}
}
