/*
 * In Awake, switches the shared material's main texture to point filtering and puts the renderer
 * on a sorting layer and order.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class AutoSortingLayer : MonoBehaviour 
{
	public eSortingLayer m_sortingLayer;
	public int m_sortingLayerOrder;

    void Awake()
    {
        renderer.sharedMaterial.mainTexture.filterMode = FilterMode.Point;
		// The enum's numeric values are used directly as sorting layer IDs, so they must match the
		// project's layer IDs.
		renderer.sortingLayerID = (int)m_sortingLayer;
		renderer.sortingOrder = m_sortingLayerOrder;
	}
}
