/*
 * Opens an Android rate-us popup after calling SetGUILocked(true, 2.0f). It listens for the
 * popup's "complete" event and removes that listener when the event fires.
 */
using UnityEngine;

public class OTRate : MonoBehaviour {

    public void Rate(string title, string message, string url)
    {
        OTCore.INSTANCE.GUI.SetGUILocked(true, 2.0f);
        AndroidRateUsPopUp rate = AndroidRateUsPopUp.Create(title, message, url);
        rate.addEventListener("complete", OnRatePopUpClose);
    }
    
    void OnRatePopUpClose(CEvent e)
    {
        // The handler recovers the popup from the event's dispatcher, since no reference to it is
        // kept.
        AndroidRateUsPopUp popup = e.dispatcher as AndroidRateUsPopUp;
        popup.removeEventListener("complete", OnRatePopUpClose);
    }
}
