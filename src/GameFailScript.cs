/*
 * Fail dialog buttons: both restore the time scale the dialog froze and play the click; Restart
 * reloads the current scene, Home loads MainMenu.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour {

    public void RestartButtonClicked()
    {
        Time.timeScale = 1;
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");

    }
}
