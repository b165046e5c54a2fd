/*
 * Runs the credits screen. Show slides its pivot up from one screen height below the aligned
 * position. The back button or Escape slides it down again, then hides it and brings back the main
 * menu. The other buttons each open a fixed web page. Start must run before Show, because Start
 * finds the pivot, wires every button and sets the version label.
 */
using System;
using UnityEngine;

public class CreditsGUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so INSTANCE returns null until this component's Start has run.
    /// </summary>
    private static CreditsGUIManager m_instance;

    private UnityEngine.Transform m_pivot;

    public static CreditsGUIManager INSTANCE
    {
        get
        {
            return CreditsGUIManager.m_instance;
        }
    }

    public CreditsGUIManager()
    {
    }

    private void Hide()
    {
        this.m_pivot.gameObject.SetActive(false);
        MenuGUIManager.INSTANCE.SetMainMenuVisible(true);
    }

    private void LateUpdate()
    {
        // OnBack locks the GUI, so further Escape presses are ignored while that lock holds or
        // while the pivot is inactive.
        if (Input.GetKeyDown(KeyCode.Escape) && !OTCore.INSTANCE.GUI.IsGUILocked && this.m_pivot.gameObject.activeSelf)
        {
            Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.close);
            this.OnBack();
        }
    }

    private void OnBack()
    {
        OTCore.INSTANCE.GUI.SetGUILocked(true, 1f);
        this.m_pivot.GetComponent<OTGUIScreenAlign>().IsActive = false;
        iTween.MoveAdd(this.m_pivot.gameObject, iTween.Hash(new object[] { "y", -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2f, "time", 0.5f, "easetype", iTween.EaseType.easeInBack }));
        // The slide down takes 0.5 s, so hiding at 0.75 s leaves the pivot off screen for a
        // quarter second first.
        base.Invoke("Hide", 0.75f);
    }

    private void OnBtnOT()
    {
        Application.OpenURL("http://www.studio.example/");
    }

    private void OnBtnSL()
    {
        Application.OpenURL("http://www.studio.example/fw/alexmartin/");
    }

    private void OnBtnSLC()
    {
        Application.OpenURL("http://www.studio.example/fw/jordanblake/");
    }

    private void OnBtnSS()
    {
        Application.OpenURL("http://www.studio.example/fw/caseymorgan/");
    }

    private void OnBtnSSF()
    {
        Application.OpenURL("http://www.studio.example/fw/taylorreed/");
    }

    public void Show()
    {
        this.m_pivot.gameObject.SetActive(true);
        this.m_pivot.GetComponent<OTGUIScreenAlign>().IsActive = false;
        // orthographicSize is half the camera's visible height, so doubling it starts the pivot a
        // full screen below its final spot; with a size of 5 that is 10 units down.
        this.m_pivot.position = this.m_pivot.GetComponent<OTGUIScreenAlign>().GetFinalPosition() + new Vector3(0f, -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2f, 0f);
        // The 0.75 s delay plus 0.75 s of travel brings the screen to rest 1.5 s after Show.
        iTween.MoveTo(this.m_pivot.gameObject, iTween.Hash(new object[] { "y", this.m_pivot.GetComponent<OTGUIScreenAlign>().GetFinalPosition().y, "time", 0.75f, "delay", 0.75f, "easetype", iTween.EaseType.easeOutExpo }));
    }

    private void Start()
    {
        CreditsGUIManager.m_instance = this;
        this.m_pivot = base.transform.FindChild("Pivot");
        this.m_pivot.FindChild("BackButton").GetComponent<OTSpriteButton>().DelOnClick = new OTSpriteButton.delOnClick(this.OnBack);
        this.m_pivot.FindChild("BtnOT").GetComponent<OTSpriteButton>().DelOnClick = new OTSpriteButton.delOnClick(this.OnBtnOT);
        this.m_pivot.FindChild("BtnSL").GetComponent<OTSpriteButton>().DelOnClick = new OTSpriteButton.delOnClick(this.OnBtnSL);
        this.m_pivot.FindChild("BtnSS").GetComponent<OTSpriteButton>().DelOnClick = new OTSpriteButton.delOnClick(this.OnBtnSS);
        this.m_pivot.FindChild("BtnSSF").GetComponent<OTSpriteButton>().DelOnClick = new OTSpriteButton.delOnClick(this.OnBtnSSF);
        this.m_pivot.FindChild("BtnSLC").GetComponent<OTSpriteButton>().DelOnClick = new OTSpriteButton.delOnClick(this.OnBtnSLC);
        this.m_pivot.FindChild("Version").GetComponent<TextMesh>().text = "v" + Constants.Version;
        // Hidden at the end of setup, so the buttons stay wired while the screen waits for Show.
        this.m_pivot.gameObject.SetActive(false);
    }
}
