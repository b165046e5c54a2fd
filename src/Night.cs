/*
 * Toggles a night look. Enabling shows the Root child, tints the material black, hides the crab
 * and fades in a dark overlay. Disabling reverses each step and uses a white overlay.
 */
using UnityEngine;

public class Night : MonoBehaviour
{
    public Material m_materialHandle;
    public GameObject m_crab;

    private Transform m_root;

	void Start()
    {
        m_root = transform.FindChild("Root");
        m_root.gameObject.SetActive(false);
        m_materialHandle.color = Color.white;
	}

    void OnDestroy()
    {
        // Resets the material to white so the black tint does not outlive this object.
        m_materialHandle.color = Color.white;
    }

    public void SetActive( bool isActive )
    {
        m_root.gameObject.SetActive(isActive);
        m_materialHandle.color = isActive ? Color.black : Color.white;
        m_crab.SetActive( !isActive );
        if( isActive )
        {
            OTCore.INSTANCE.Overlay.SetEffect( OTOverlay.eEffect.FadeOut, 2.0f, new Color( 0.0f, 0.0f, 0.0f, 0.7f ), eSortingLayer.Foreground, 0, eLayer.Game );
        }
        else
        {
            OTCore.INSTANCE.Overlay.SetEffect( OTOverlay.eEffect.FadeOut, 2.0f, new Color( 1.0f, 1.0f, 1.0f, 0.7f ), eSortingLayer.Foreground, 0, eLayer.Game );
        }
    }
}
