using UnityEngine;

/// <summary>
/// Moves in world space by the given units per second.
/// </summary>
public class AutoTranslate : MonoBehaviour
{
	public Vector3 m_v3Translate = Vector3.zero;

	// Update is called once per frame
	void Update()
    {
        transform.position += m_v3Translate * Time.deltaTime;
	}
}
