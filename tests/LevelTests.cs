/*
 * Each test rebuilds Level1 with LevelScene.Load and one 0.1 s frame, then drives it by calling
 * the scripts' button methods, delivering triggers with LevelScene.Enter and stepping time with
 * Engine.Frame or LevelScene.Drive. It then checks what the player would see: which objects are
 * active, the texts, PlayerPrefs, Time.timeScale and the lines written to Debug.Lines. The
 * engine's objects, prefs, time scale, ad readiness and log are all static. The constructor resets
 * the ones the tests change, and Load clears the scene and the prefs, so no test depends on
 * another.
 */
using EVP;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job of the level, with the branches that job rests on.
public class LevelTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own freshly built scene.
    /// </summary>
    readonly LevelScene scene;

    public LevelTests()
    {
        // Some tests clear this flag, and it stays static across tests, so it is set back to true
        // here.
        Advertisement.ready = true;
        // Cleared so that Contains and FindAll only see lines logged during this test.
        Debug.Lines.Clear();
        scene = LevelScene.Load();
        // This first frame runs Awake and then Start on every active script, so the level is in
        // its opening state before any test step.
        Engine.Frame(0.1f);
    }

    /// <summary>
    /// Read on each use, so a test always gets the vehicle that is selected at that moment.
    /// </summary>
    GameObject Bus => MyVehicleManager.SelectedVehicle;
    GameplayScript Gameplay => scene.Gameplay.GetComponent<GameplayScript>();
    PauseMenuScript Pause => scene.Gameplay.GetComponent<PauseMenuScript>();
    /// <summary>
    /// GameObject.Find only returns active objects. The five sound objects are built active.
    /// </summary>
    static bool Playing(string sound) => GameObject.Find(sound).GetComponent<AudioSource>().isPlaying;

    void Ok() => scene.Gameplay.GetComponent<ObjectiveDialogScript>().OkButtonClicked();

    [Fact]
    public void LevelStartsFrozenUntilOk()
    {
        // Before OK the game is frozen, with the pause button hidden.
        Assert.Equal(0, Time.timeScale);
        Assert.False(scene.PauseButton.activeSelf);
        Assert.True(scene.ObjectiveDialog.activeSelf);
        Ok();
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.PauseButton.activeSelf);
        Assert.False(scene.ObjectiveDialog.activeSelf);
        Assert.True(Playing("buttonclick"));
    }

    [Fact]
    public void TimerCountsDownAndLosesAtZero()
    {
        Ok();
        // The timer starts from LevelTime 76, and one frame after OK it reads "1 : 15".
        Engine.Frame(0.1f);
        Assert.Equal("1 : 15", scene.TimeText.text);
        // At this point 0.1 + 10.5 = 10.6 s of scaled time have passed since OK.
        Engine.Frame(10.5f);
        Assert.Equal("1 : 05", scene.TimeText.text);
        // After 76.6 s in total the fail image is still down. The next 0.1 s frame brings it up.
        Engine.Frame(66);
        Assert.False(scene.FailImg.activeSelf);
        Engine.Frame(0.1f);
        Assert.True(scene.FailImg.activeSelf);
    }

    [Fact]
    public void TimerStandsStillWhilePaused()
    {
        Ok();
        Engine.Frame(0.1f);
        // The flag is set without touching timeScale, so 5 s of scaled time do pass, yet the text
        // must not change.
        PauseMenuScript.isGamePaused = true;
        Engine.Frame(5);
        Assert.Equal("1 : 15", scene.TimeText.text);
    }

    [Fact]
    public void GameOverChainEndsOnFailDialog()
    {
        Ok();
        Gameplay.ShowGameOver();
        // Reaching the finish after a game over must not start the win path, so the particles are
        // still down at the end.
        LevelScene.Enter(Bus, scene.Finish);
        Assert.False(scene.PauseButton.activeSelf);
        Assert.True(scene.FailImg.activeSelf);
        // The losing chain is checked in three steps: 1.5 s to the wait image, 0.7 s more to the
        // interstitial, then 1.7 s more to the fail dialog.
        Engine.Frame(1.5f);
        Assert.False(scene.FailImg.activeSelf);
        Assert.True(scene.WaitImg.activeSelf);
        Engine.Frame(0.7f);
        Assert.Contains("Google interstitial shown", Debug.Lines);
        Engine.Frame(1.7f);
        Assert.True(scene.FailDialog.activeSelf);
        Assert.False(scene.WaitImg.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(scene.MainCamera.GetComponent<VehicleCameraController>().enabled);
        Assert.False(scene.Particles.activeSelf);
    }

    [Fact]
    public void FinishRewardsUnlocksAndShowsCompleteDialog()
    {
        Ok();
        LevelScene.Enter(Bus, scene.Finish);
        // The finish is entered twice, but the reward must be paid only once: UserCash goes from 0
        // to 500, not 1000.
        LevelScene.Enter(Bus, scene.Finish);
        Assert.False(scene.MainCamera.GetComponent<VehicleCameraController>().enabled);
        Assert.True(scene.Particles.activeSelf);
        Engine.Frame(2);
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal("Reward: 500", scene.RewardText.text);
        // Load set both CurrentLevel and totalLevels to 1, so beating the highest unlocked level
        // raises totalLevels to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
        Assert.False(Playing("GPSound"));
        Assert.True(Playing("CompleteSound"));
        Assert.True(scene.CompleteImg.activeSelf);
        Engine.Frame(1.5f);
        Assert.True(scene.WaitImg.activeSelf);
        Engine.Frame(0.7f);
        Assert.Contains("Google interstitial shown", Debug.Lines);
        Engine.Frame(1.7f);
        Assert.True(scene.CompleteDialog.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ReplayingALowerLevelUnlocksNothing()
    {
        // Level 2 is below the 3 levels already unlocked, so totalLevels stays at 3. The reward
        // expected for level 2 is 1000.
        PlayerPrefs.SetInt("CurrentLevel", 2);
        PlayerPrefs.SetInt("totalLevels", 3);
        Gameplay.ShowGameComplete();
        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(1000, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void OtherTagsAtFinishAndFailZoneDoNothing()
    {
        Ok();
        // The checkpoint is used as an object with another tag ("checkPoint"), so neither the
        // finish nor the fail zone reacts to it.
        LevelScene.Enter(scene.CheckPoint, scene.Finish);
        LevelScene.Enter(scene.CheckPoint, scene.FailZone);
        Engine.Frame(2);
        Assert.True(scene.MainCamera.GetComponent<VehicleCameraController>().enabled);
        Assert.False(scene.Particles.activeSelf);
        Assert.False(scene.CompleteImg.activeSelf);
        Assert.False(scene.WaitImg.activeSelf);
    }

    [Fact]
    public void CompleteDialogNextAndHome()
    {
        var complete = scene.CompleteDialog.GetComponent<GameCompleteScript>();
        // CurrentLevel 9 becomes 10, and the scene "Level10" is loaded.
        PlayerPrefs.SetInt("CurrentLevel", 9);
        Time.timeScale = 0;
        complete.NextButtonClicked();
        Assert.Equal(10, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("Level10", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        // Load clears the scene, so `complete` now belongs to an object that is no longer in it.
        // Its method is still called directly.
        LevelScene.Load();
        complete.HomeButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void NextPastLevelTenGoesToMainMenu()
    {
        // There is no next level past 10, so the main menu is loaded instead.
        PlayerPrefs.SetInt("CurrentLevel", 10);
        scene.CompleteDialog.GetComponent<GameCompleteScript>().NextButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FailDialogRestartAndHome()
    {
        var fail = scene.FailDialog.GetComponent<GameFailScript>();
        Time.timeScale = 0;
        fail.RestartButtonClicked();
        Assert.Equal("Level1", Application.loadedLevelName);
        // LoadLevel empties Engine.Objects and nothing rebuilds them here, so Gameplay can no
        // longer be found.
        Assert.Null(GameObject.Find("Gameplay"));
        Assert.Equal(1, Time.timeScale);
        LevelScene.Load();
        fail.HomeButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void PauseMenuPausesResumesRestartsAndGoesHome()
    {
        Ok();
        Pause.PauseButtonClicked();
        Assert.True(scene.PauseDialog.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(PauseMenuScript.isGamePaused);
        Assert.Contains("Unity ad shown: video", Debug.Lines);
        Pause.ResumeButtonClicked();
        Assert.False(scene.PauseDialog.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(PauseMenuScript.isGamePaused);
        Pause.PauseButtonClicked();
        Pause.RestartButtonClicked();
        Assert.False(PauseMenuScript.isGamePaused);
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Gameplay"));
        // The restart left an empty scene, so a new one is built to test Home.
        var pause = LevelScene.Load().Gameplay.GetComponent<PauseMenuScript>();
        pause.PauseButtonClicked();
        pause.HomeButtonClicked();
        Assert.False(PauseMenuScript.isGamePaused);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void PauseWithNoAdReadyShowsTheInterstitial()
    {
        Advertisement.ready = false;
        Pause.PauseButtonClicked();
        // With no Unity ad ready, exactly one line contains "shown", and it is the Google one.
        Assert.Equal(new[] { "Google interstitial shown" }, Debug.Lines.FindAll(l => l.Contains("shown")));
    }

    [Fact]
    public void GameplayPauseButtons()
    {
        Ok();
        // `pausebuttonclicked` belongs to GameplayScript. It is separate from PauseMenuScript's
        // PauseButtonClicked, but the expected results are the same.
        Gameplay.pausebuttonclicked();
        Assert.True(scene.PauseDialog.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Unity ad shown: video", Debug.Lines);
        Gameplay.ResumeButtonClicked();
        Assert.False(scene.PauseDialog.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Gameplay.pausebuttonclicked();
        Gameplay.RestartButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Gameplay"));
        var gameplay = LevelScene.Load().Gameplay.GetComponent<GameplayScript>();
        gameplay.HomeButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void SoundOffAndOn()
    {
        // AudioListener.volume is static, so the test ends by setting it back to 1.
        Gameplay.SoundOff();
        Assert.Equal(0, AudioListener.volume);
        Gameplay.SoundOn();
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void CheckpointIsSavedAndDeactivated()
    {
        // No OK is pressed here, so the checkpoint must work even while the game is frozen.
        LevelScene.Enter(Bus, scene.CheckPoint);
        var respawn = Bus.GetComponent<RespawningCarScript>();
        Assert.True(Playing("Point"));
        Assert.Equal(scene.CheckPoint.transform.position, respawn.positionCheckPoint);
        Assert.Equal(scene.CheckPoint.transform.rotation, respawn.rotationCheckPoint);
        Assert.False(scene.CheckPoint.activeSelf);
    }

    [Fact]
    public void HitStopsTheCarAndShowsRespawnWhileFailed()
    {
        Ok();
        Engine.Frame(0.1f);
        Assert.False(scene.RespawnButton.activeSelf);
        LevelScene.Enter(Bus, scene.Obstacle);
        Assert.False(Playing("GPSound"));
        Assert.True(Playing("HitSound"));
        Assert.False(Bus.GetComponent<VehicleAudio>().enabled);
        Assert.True(scene.FailImg.activeSelf);
        // The bus still has the identity rotation, so the push of 5000000 goes along forward (0,
        // 0, 1).
        Assert.Equal(Vector3.forward * 5000000, Bus.GetComponent<Rigidbody>().force);
        Engine.Frame(0.1f);
        Assert.True(scene.RespawnButton.activeSelf);
        // With no ad ready, the respawn button must go away when its time runs out.
        Advertisement.ready = false;
        // This is 0.1 + 1.9 = 2 s after the hit: the button is gone and the bus is held kinematic.
        // 2.5 s later it is released.
        Engine.Frame(1.9f);
        Assert.False(scene.RespawnButton.activeSelf);
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Engine.Frame(2.5f);
        Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void FailTriggerLosesOnceWhileFailed()
    {
        Ok();
        // A new trigger tagged "fail" is made mid-scene. It needs a Collider because Enter passes
        // the trigger's Collider to the car.
        var edge = new GameObject("Edge") { tag = "fail" };
        edge.AddComponent<Collider>();
        LevelScene.Enter(Bus, edge);
        Assert.False(Playing("GPSound"));
        Assert.True(scene.FailImg.activeSelf);
        Engine.Frame(1.5f);
        // Entering again 1.5 s later does not restart the loss: the fail image the first loss put
        // away stays down.
        LevelScene.Enter(Bus, edge);
        Assert.False(scene.FailImg.activeSelf);
    }

    [Fact]
    public void RespawnByVideoReturnsTheCarToTheCheckpoint()
    {
        Ok();
        LevelScene.Enter(Bus, scene.CheckPoint);
        // The bus drives from the origin to z 10 in 10 frames of 1 unit each. Entering the
        // checkpoint does not move it.
        LevelScene.Drive(10, 1);
        LevelScene.Enter(Bus, scene.Obstacle);
        // Driving at speed 0 only passes 5 s in frames of 0.1 s. That is more than the 1.5 + 0.7 +
        // 1.7 = 3.9 s the chain needs to reach the fail dialog.
        LevelScene.Drive(0, 5);
        Assert.True(scene.FailDialog.activeSelf);
        Gameplay.RespawnVideo();
        Assert.False(scene.FailDialog.activeSelf);
        Assert.True(scene.PauseButton.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Unity ad shown: rewardedVideo", Debug.Lines);
        // The bus returns from z 10 to the checkpoint saved at (0, 0, 20).
        Assert.Equal(scene.CheckPoint.transform.position, Bus.transform.position);
        Assert.Equal(scene.CheckPoint.transform.rotation, Bus.transform.rotation);
        var camera = scene.MainCamera.GetComponent<VehicleCameraController>();
        Assert.True(camera.enabled);
        Assert.Same(Bus.transform, camera.target);
        Assert.True(Playing("GPSound"));
        Assert.True(Bus.GetComponent<VehicleAudio>().enabled);
        LevelScene.Enter(Bus, scene.Finish);
        Assert.True(scene.Particles.activeSelf);
    }

    [Fact]
    public void RespawnWithNoAdReadyLeavesTheCar()
    {
        Ok();
        LevelScene.Drive(10, 1);
        LevelScene.Enter(Bus, scene.Obstacle);
        Advertisement.ready = false;
        Gameplay.RespawnVideo();
        // The bus stays at z 10, where the 10 frames of driving left it.
        Assert.Equal(new Vector3(0, 0, 10), Bus.transform.position);
    }

    [Fact]
    public void FailZoneLosesOnceUntilRespawn()
    {
        Ok();
        LevelScene.Enter(Bus, scene.FailZone);
        Assert.True(scene.FailImg.activeSelf);
        Engine.Frame(1.5f);
        LevelScene.Enter(Bus, scene.FailZone);
        Assert.False(scene.FailImg.activeSelf);
        Gameplay.RespawnVideo();
        // After a respawn the fail zone can make the player lose again.
        LevelScene.Enter(Bus, scene.FailZone);
        Assert.True(scene.FailImg.activeSelf);
    }

    [Fact]
    public void ChosenBusIsActiveAndDriven()
    {
        // SelectedBus 2 from Load picks Buses[1], which is Bus2. Bus1 stays inactive.
        Assert.Same(scene.Buses[1], Bus);
        Assert.True(scene.Buses[1].activeSelf);
        Assert.False(scene.Buses[0].activeSelf);
        Assert.Same(Bus.GetComponent<VehicleController>(), Object.FindObjectOfType<VehicleStandardInput>().target);
        Bus.SetActive(false);
        // ActiveVehicle switches the chosen bus back on after it has been turned off.
        scene.Gameplay.GetComponent<MyVehicleManager>().ActiveVehicle();
        Assert.True(scene.Buses[1].activeSelf);
    }

    [Fact]
    public void SpeedometerShowsSpeedPositive()
    {
        LevelScene.Drive(-10, 0.1f);
        // A stored speed of -10 must read "30" with the needle at -24 degrees, compared to 4
        // decimal places.
        Assert.Equal("30", scene.SpeedText.text);
        Assert.Equal(-24, scene.Needle.transform.localEulerAngles.z, 4);
    }

    [Fact]
    public void ButtonPressShrinksAndRestores()
    {
        var button = scene.PauseButton.GetComponent<ButtonHoverScript>();
        button.OnPointerDown(new PointerEventData());
        // The press divides the scale by 1.2. The release sets (1, 1, 0), not the original z of 1.
        Assert.Equal(1 / 1.2f, scene.PauseButton.transform.localScale.x);
        button.OnPointerUp(new PointerEventData());
        Assert.Equal(new Vector3(1, 1, 0), scene.PauseButton.transform.localScale);
    }

    [Fact]
    public void ClamAngleBringsTheAngleIntoATurn()
    {
        // 725 minus two full turns gives 5, which is inside [-10, 10]. In the same way, -725 gives
        // -5.
        Assert.Equal(5, Helper.ClamAngle(725, -10, 10));
        Assert.Equal(-5, Helper.ClamAngle(-725, -10, 10));
    }

    [Fact]
    public void ClipPlaneAtNearOfTheMainCamera()
    {
        var points = Helper.ClipPlaneAtNear(new Vector3(1, 0, 0));
        // Half the near-plane height is near × tan(fov / 2): 0.3 × tan 30° with the main camera's
        // defaults. The half width is that times the aspect of 16/9.
        var height = 0.3f * Mathf.Tan(30 * Mathf.Deg2Rad);
        // The corners are offset from the given point (1, 0, 0), and their z is the near distance
        // of 0.3.
        Assert.Equal(new Vector3(1 + height * 16 / 9, height, 0.3f), points.UpperRight);
        Assert.Equal(new Vector3(1 - height * 16 / 9, -height, 0.3f), points.LowerLeft);
        scene.MainCamera.SetActive(false);
        // With the camera inactive, Camera.main finds nothing, and the result is the struct's
        // default value.
        Assert.Equal(default, Helper.ClipPlaneAtNear(new Vector3(1, 0, 0)));
    }

    [Fact]
    public void CameraCollisionLogsItsOwnTag()
    {
        scene.MainCamera.SendMessage("OnCollisionEnter", new Collision());
        // SendMessage reaches the camera's cameraDetection script, and the last line logged must
        // be the camera's own tag.
        Assert.Equal("MainCamera", Debug.Lines[^1]);
    }
}
