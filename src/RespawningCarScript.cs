/*
 * Tracks the last checkpoint the car passed, ends the run when the car enters a fail or obstacle
 * trigger, and offers a rewarded-video respawn. OnTriggerEnter stores the checkpoint pose and sets
 * the static isFail flag. Update shows the respawn button only while an ad is ready and isFail is
 * set. VideoButtonClicked clears the flags and moves the selected vehicle back to the stored pose.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class RespawningCarScript : MonoBehaviour
{

    public Vector3 positionCheckPoint;
    public Quaternion rotationCheckPoint;
    /// <summary>
    /// Static, so every instance shares it; Start resets it on each scene load.
    /// </summary>
    public static bool isFail;
    public GameObject RespawnButton;

    void Start()
    {
        isFail = false;
    }

    void Update()
    {
        if (Advertisement.IsReady() && isFail)
        {
            RespawnButton.SetActive(true);
        }
        else
        {
            RespawnButton.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "checkPoint")
        {
            GameObject.Find("Point").GetComponent<AudioSource>().Play();
            positionCheckPoint = col.transform.position;
            rotationCheckPoint = col.transform.rotation;
            // Disabling the checkpoint stops it from triggering again.
            col.gameObject.SetActive(false);
        }

        // The !isFail guard keeps a repeat trigger from showing game over and scheduling
        // StoppingCar again during one failure.
        if (col.gameObject.tag == "fail" && !isFail)
        {
            GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
            FindObjectOfType<GameplayScript>().ShowGameOver();
            isFail = true;
            Invoke("StoppingCar", 2);

        }
        if (col.gameObject.tag == "hittt" && !isFail)
        {
            GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
            GameObject.Find("HitSound").GetComponent<AudioSource>().Play();
            MyVehicleManager.SelectedVehicle.GetComponent<VehicleAudio>().enabled = false;
            FindObjectOfType<GameplayScript>().ShowGameOver();
            // The push uses world forward, not the car's facing.
            GetComponent<Rigidbody>().AddForce(Vector3.forward * 5000000);
            isFail = true;
            Invoke("StoppingCar", 2);
        }
    }
    void StoppingCar()
    {
        // Freezes the car two seconds after the failure; kinematicfalse releases it 2.5 seconds
        // later, 4.5 seconds in all.
        MyVehicleManager.SelectedVehicle.GetComponent<Rigidbody>().isKinematic = true;
        Invoke("kinematicfalse", 2.5f);
    }
    void kinematicfalse()
    {
        MyVehicleManager.SelectedVehicle.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void VideoButtonClicked()
    {
        // Runs before the ad check, so the fail flags and time scale reset whether or not the video
        // shows.
        isFail = false;
        failScriptCol.isFail = false;
        Time.timeScale = 1f;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            // The move happens right after Show is called, without waiting for HandleShowResult;
            // before any checkpoint is hit, both fields hold their default values.
            MyVehicleManager.SelectedVehicle.gameObject.transform.position = positionCheckPoint;
            MyVehicleManager.SelectedVehicle.gameObject.transform.rotation = rotationCheckPoint;
            MyVehicleManager.SelectedVehicle.GetComponent<VehicleAudio>().enabled = true;
            FindObjectOfType<VehicleCameraController>().enabled = true;
            FindObjectOfType<VehicleCameraController>().target = MyVehicleManager.SelectedVehicle.gameObject.transform;
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        // Only logs the outcome; no respawn step depends on it.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
