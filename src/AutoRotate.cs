/*
 * Spins the object each frame at m_eulerAngles degrees per second.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	public Vector3 m_eulerAngles = Vector3.zero;
	
	void Update()
    {
		transform.Rotate(m_eulerAngles * Time.deltaTime);
	}
}
