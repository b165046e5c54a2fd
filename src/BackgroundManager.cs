/*
 * Singleton exposing the child transforms named Sun and Volcano. INSTANCE is set in Awake, but Sun
 * and Volcano stay null until Start has run.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
	static BackgroundManager m_instance = null;
    public static BackgroundManager INSTANCE { get { return m_instance; } }
    private Transform m_sun;
    private Transform m_volcano;

    public Transform Sun { get { return m_sun; } }
    public Transform Volcano { get { return m_volcano; } }
	
	void Awake()
	{
		m_instance = this;
	}

    // Use this for initialization
    void Start()
    {
        m_sun = transform.FindChild("Sun");
        m_volcano = transform.FindChild("Volcano");
    }
}
