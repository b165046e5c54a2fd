/*
 * Shows and hides the tutorial panel, which other code reaches through the static INSTANCE set by
 * the last Awake. Show marks the panel as showing, locks the GUI, dims the screen and springs the
 * panel up from zero scale. The button callback or Escape calls Hide, which shrinks the panel over
 * 0.25 s. Hide then schedules Deactivate after the same delay to clear the flag, lift the dim and
 * hide the children.
 */
using UnityEngine;

public class TutorialGUIManager : MonoBehaviour
{
	static TutorialGUIManager m_instance = null;
	bool m_isShowing;

	/////////////////////////////////////////////////////////////////////////////////////////
	// Properties
	/////////////////////////////////////////////////////////////////////////////////////////
	public bool IsShowing { get { return m_isShowing; } }
	public static TutorialGUIManager INSTANCE { get { return m_instance; } }

	void Awake()
	{
		m_instance = this;

		transform.FindChild("Button").GetComponent<OTSpriteButton>().DelOnClick = Hide;
		// The children start hidden and appear only when Show runs.
		transform.FindChild("Button").gameObject.SetActive(false);
		transform.FindChild("Tutorial_01").gameObject.SetActive(false);
		transform.FindChild("results_0").gameObject.SetActive(false);
	}

	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !OTCore.INSTANCE.GUI.IsGUILocked && m_isShowing)
		{
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.close);
			Hide();
		}
	}

	public void Show()
	{
		m_isShowing = true;

		Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.click);

		OTCore.INSTANCE.GUI.SetGUILocked(true, 0.5f);
		OTCore.INSTANCE.Overlay.SetEffect(OTOverlay.eEffect.FadeIn, 0.25f, new Color(0, 0, 0, 0.75f), eSortingLayer.UI, 10, eLayer.GUI);
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.25f, "easetype", iTween.EaseType.spring));



		transform.FindChild("Button").gameObject.SetActive(true);
		transform.FindChild("Tutorial_01").gameObject.SetActive(true);
		transform.FindChild("results_0").gameObject.SetActive(true);
	}

	void Hide()
	{
		OTCore.INSTANCE.GUI.SetGUILocked(true, 0.5f);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.25f, "easetype", iTween.EaseType.easeInBack));
		// The 0.25 s delay matches the shrink tween, so the children are hidden and the flag
		// cleared only after the panel has shrunk.
		Invoke("Deactivate", 0.25f);
	}

	void Deactivate()
	{
		// The tutorial is recorded as seen only when it closes, not when it opens.
		Game.INSTANCE.GameData.SawTutorial.Value = true;
		m_isShowing = false;
		OTCore.INSTANCE.Overlay.SetEffect(OTOverlay.eEffect.FadeOut, 0.25f, new Color(0, 0, 0, 0.75f), eSortingLayer.UI, 10, eLayer.GUI);

		transform.FindChild("Button").gameObject.SetActive(false);
		transform.FindChild("Tutorial_01").gameObject.SetActive(false);
		transform.FindChild("results_0").gameObject.SetActive(false);
	}
}
