/*
 * Pause dialog controller; GameplayScript.Update reads its static isGamePaused to stop the
 * countdown. Pausing plays the click, sets the flag, shows the dialog and freezes time, then plays
 * a Unity Ads advertisement if one is ready or an interstitial otherwise.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PauseMenuScript : MonoBehaviour {

    public GameObject PauseDialog;
    public static bool isGamePaused;
    bool isplayeractive;
    // Use this for initialization
    void Start () {
        // Static, so it is cleared on each scene load instead of carrying a pause over from the
        // last one.
        isGamePaused = false;
    }
	
    public void ShowPauseDailog()
    {
        PauseDialog.SetActive(true);
        Time.timeScale = 0;
    }

    public void HidePauseDialog()
    {
        PauseDialog.SetActive(false);
        Time.timeScale = 1;
    }

    public void PauseButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = true;
        ShowPauseDailog();
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
    }

    public void ResumeButtonClicked()
    {
        Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = false;
        HidePauseDialog();
    }

    /// <summary>
    /// Restart and Home clear the flag and unfreeze time before loading, since the time scale
    /// carries across scene loads.
    /// </summary>
    public void RestartButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
}
