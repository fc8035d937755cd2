/*
 * Runs one timed level, sharing static flags with other scripts: the objective dialog sets
 * isGameStarted, and the finish trigger sets isGameComplete and calls ShowGameComplete. Update
 * counts LevelTime down while the level is started and not paused, and calls ShowGameOver when
 * time runs out. Either ending plays a chain of Invoke calls: the result image, then the wait
 * image and an interstitial, then the dialog, which freezes time again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameplayScript : MonoBehaviour {

    public GameObject[] GameButtons;

    public static bool isGameStarted;
    public static bool isGameComplete;

    public Text TimeText;
    public float LevelTime;
    float currentTime;
    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;
    public Text RewardText;
    public GameObject pausedialouge;
	public GameObject completeimg;
	public GameObject failimg;
	public GameObject waitImg;
	public int selectedCarr;
    // Use this for initialization
    void Start () {
	// Gameplay stays frozen until ObjectiveDialogScript's OK button sets the scale back to 1.
	Time.timeScale = 0;
        // Statics outlive scene loads, so a restart must reset them here.
        isGameStarted = false;
        isGameComplete = false;
        HideGameButtons();
        currentTime = LevelTime;
		print (selectedCarr);
    }

    //Hide Game Buttons
    public void HideGameButtons()
    {
        foreach (GameObject go in GameButtons)
        {
            go.SetActive(false);
        }
    }

    //Show Game Buttons
    public void ShowGameButtons()
    {
        foreach (GameObject go in GameButtons)
        {
            go.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This branch counts down. Once currentTime is 0 or below, the second branch ends the
        // level, and the isGameComplete it sets stops it from firing again.
        if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused)
        {
            currentTime -= Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
        }
        else if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused)
        {
            ShowGameOver();
        }
    }

    public void ShowGameOver()
    {
        isGameComplete = true;
        HideGameButtons();
		failimg.SetActive(true);
		Invoke ("WaitImgFunFail", 1.5f);
    }

    public void ShowGameComplete()
    {
		// Both keys default to 1. The reward is 500 per level number, so finishing level 3 adds
		// 1500 to UserCash.
		int totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);

		int levelNum=PlayerPrefs.GetInt("CurrentLevel",1);


        int userCash = PlayerPrefs.GetInt("UserCash");
        userCash = userCash + 500 * levelNum;
        RewardText.text = "Reward: " + 500 * levelNum;
        PlayerPrefs.SetInt("UserCash", userCash);

		// Finishing the highest unlocked level unlocks one more: with totalLevels 3, finishing
		// level 3 gives 4, while replaying level 2 leaves 3.
		if (levelNum==totalLevels)
		{
			totalLevels++;
		  PlayerPrefs.SetInt ("totalLevels", totalLevels);
          }
   
       
        isGameComplete = true;
        HideGameButtons();
		// Both lookups need active objects named GPSound and CompleteSound, or the call throws on
		// null.
		GameObject.Find ("GPSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("CompleteSound").GetComponent<AudioSource> ().Play ();
		completeimg.SetActive (true);

		// Invoke runs on scaled time, so this chain advances only while the time scale is above
		// zero. The delays of 1.5, 0.7 and 1.7 seconds add up to 3.9 seconds before the dialog.
		Invoke ("WaitImgFunComp", 1.5f);
    }

    void WaitImgFunComp()
	{
		completeimg.SetActive (false);
		waitImg.SetActive (true);
		Invoke("ShowAdComplete", 0.7f);

	}
	void ShowAdComplete(){
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		Invoke("completeDialouge",1.7f);
	}


	void WaitImgFunFail()
	{
		failimg.SetActive (false);
		waitImg.SetActive (true);
		Invoke("ShowAdFail", 0.7f);

	}
	void ShowAdFail(){
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		Invoke("failDialouge",1.7f);
	}

    void completeDialouge()
    {
		waitImg.SetActive (false);
		GameCompleteDialog.SetActive (true);
		// The dialog's buttons set the scale back to 1 before loading a scene.
		Time.timeScale = 0;
	}
    void failDialouge()
    {
		waitImg.SetActive (false);
        GameFailDialog.SetActive(true);
        Time.timeScale = 0;
		// Stops camera following behind the fail dialog, as the finish trigger does on success.
		FindObjectOfType<EVP.VehicleCameraController> ().enabled = false;
    }
    //convert seconds to Minute and Seconds
    string ToMinuteSeconds(float time)
    {
        // The cast binds before the division, so whole seconds are split: 125.7 gives 2 and 5,
        // shown as "2 : 05" by the padding branch.
        int minute = (int)time / 60;
        int seconds = (int)time % 60;
        if (seconds < 10)
        {
            return minute + " : "+0 + seconds;
        }
        else
        {
            return minute +" : "+seconds;
        }
        
    }

    /// <summary>
    /// Pauses like PauseMenuScript but leaves isGamePaused unset; the zero time scale alone halts
    /// the countdown, since deltaTime becomes 0.
    /// </summary>
    public void pausebuttonclicked()
    {
		Time.timeScale = 0;
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        pausedialouge.SetActive(true);
    }
    public void ResumeButtonClicked()
    {
        Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        pausedialouge.SetActive(false);
    }
    public void RestartButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void SoundOn()
    {
        AudioListener.volume = 1;
    }
    public void SoundOff()
    {
        AudioListener.volume = 0;
    }

    public void RespawnVideo()
    {
        // Hides the fail dialog, lets the game be won or lost again and restores the buttons and
        // music before asking the respawn script to play its video.
        GameFailDialog.SetActive(false);
        isGameComplete = false;
        ShowGameButtons();
        FindObjectOfType<RespawningCarScript>().VideoButtonClicked();
		GameObject.Find ("GPSound").GetComponent<AudioSource> ().Play ();
    }
}
