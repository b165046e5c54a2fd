/*
 * Evaluates a uniform Catmull-Rom spline segment between p1 and p2, with p0 and p3 shaping its
 * ends.
 */
using UnityEngine;

public class Interpolation : MonoBehaviour
{
	public static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		float tp2 = t*t;
		float tp3 = t*tp2;
		
		// At t = 0 this yields p1 and at t = 1 the weights on p0, p1 and p3 cancel, leaving p2.
		return 0.5f * ((2.0f * p1) + (-p0 + p2) * t + (2.0f * p0 - 5.0f * p1 + 4 * p2 - p3) * tp2 + (-p0 + 3.0f * p1 - 3.0f * p2 + p3) * tp3);
	}
}
