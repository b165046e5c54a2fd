using UnityEngine;

// Always attach this to 3d text objects
[ RequireComponent(typeof(TextMesh)) ]
public class OTText : MonoBehaviour
{
	private TextMesh m_textMesh;

	public int m_sortingLayerOrder = 0;
	public eSortingLayer m_sortingLayer = eSortingLayer.Text;

	public string Text {
		get {
			return m_textMesh.text;
		}
		set {
			m_textMesh.text = value;
		}
	}
	
	// Use this for initialization
	void Awake ()
	{
		m_textMesh = GetComponent<TextMesh>();

		// point filtering for the 3d text font texture
		m_textMesh.renderer.sharedMaterial.mainTexture.filterMode = FilterMode.Point;

		//setting renderer for proper sorting
		m_textMesh.renderer.sortingLayerID = (int)m_sortingLayer;
		m_textMesh.renderer.sortingOrder = m_sortingLayerOrder;
	}
}
