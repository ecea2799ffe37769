/*
 * Listens for the Escape key, which Unity also reports for the Android back button, and asks in a
 * popup whether to quit the application.
 */
using UnityEngine;


public class BackButtonHandler : MonoBehaviour
{
    MNPopup dialog;
    
    void Update()
    {
        // Acts on key release, so one press gives one popup.
        if (!Input.GetKeyUp(KeyCode.Escape))
            return;

        this.OnBackButton();
    }

    void OnBackButton()
    {
        
        if(dialog == null)
        {
            dialog = new MNPopup("Exit", "Are you sure you want to stop playing? :(");
            // Only Yes quits; No just logs.
            dialog.AddAction("Yes", () => Application.Quit());
            dialog.AddAction("No", () => Debug.Log("No"));
            dialog.Show();
            
            dialog = null;
        }
    }
}
