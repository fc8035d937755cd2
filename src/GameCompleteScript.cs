/*
 * Handles the complete dialog's buttons: each plays the click sound and restores the time scale
 * the dialog froze; Next advances CurrentLevel and loads that level's scene.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

    public void NextButtonClicked()
    {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();

        Time.timeScale = 1;
        int level = PlayerPrefs.GetInt("CurrentLevel");
        level = level + 1;
        PlayerPrefs.SetInt("CurrentLevel", level);
        // Only levels up to 10 load a Level scene: stored 10 becomes 11 and goes to MainMenu, with
        // 11 still saved.
        if (level <= 10)
        {

            Application.LoadLevel("Level" + level);
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
    }

    public void HomeButtonClicked()
    {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
}
