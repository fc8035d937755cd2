/*
 * Shows the level objective before play: Start hides the gameplay buttons, and OK unfreezes time,
 * shows the buttons, hides the dialog and sets isGameStarted, which starts GameplayScript's
 * countdown.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

    public GameObject ObjectiveDialog;

    void Start()
    {
        FindObjectOfType<GameplayScript>().HideGameButtons();
    }

    public void ShowObjectiveDialog()
    {
        ObjectiveDialog.SetActive(true);
    }

    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }

    public void OkButtonClicked()
    {
        Time.timeScale = 1;
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		FindObjectOfType<GameplayScript> ().ShowGameButtons ();
        HideObjectiveDialog();
        GameplayScript.isGameStarted = true;
    }
}
