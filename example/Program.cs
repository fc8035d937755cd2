// The start: plays Level1 through the scripts in src/ on the stand-in engine, as the engine and a
// player would, and prints after each step what the player would see.
using System;
using System.Linq;
using EVP;
using UnityEngine;

// The first frame runs Awake and Start. The bus is read only after that frame, once the chosen one
// has been set.
var scene = LevelScene.Load();
Engine.Frame(0.1f);
var bus = MyVehicleManager.SelectedVehicle;
Show("Level1 loaded, " + bus.name + " chosen");

// Until OK the game is frozen at timeScale 0, so driving before this step would not move the bus.
scene.Gameplay.GetComponent<ObjectiveDialogScript>().OkButtonClicked();
Engine.Frame(0.1f);
Show("OK on the objective");
LevelScene.Drive(10, 2);
Show("drove 2 s at BusSpeed 10");
// After 20 frames of 1 unit the bus is at z 20, which is where the checkpoint sits.
LevelScene.Enter(bus, scene.CheckPoint);
// Ten frames in reverse bring the bus back to z 10.
LevelScene.Drive(-10, 1);
Show("checkpoint, then 1 s in reverse");

var pause = scene.Gameplay.GetComponent<PauseMenuScript>();
pause.PauseButtonClicked();
// At timeScale 0, deltaTime is 0, so this 1 s frame moves neither the timer nor any pending
// Invoke.
Engine.Frame(1);
Show("paused for 1 s");
pause.ResumeButtonClicked();
// From z 10, another 20 units take the bus to z 30.
LevelScene.Drive(10, 2);
Show("resumed and drove 2 s");

LevelScene.Enter(bus, scene.Obstacle);
Show("hit the obstacle");
// These three steps match the delays of the loss chain: fail image, then wait image and
// interstitial, then fail dialog.
foreach (var seconds in new[] { 1.5f, 0.7f, 1.7f })
{
    Engine.Frame(seconds);
    Show(seconds + " s later");
}

// The bus goes back to the checkpoint at (0, 0, 20), now facing +x.
scene.Gameplay.GetComponent<GameplayScript>().RespawnVideo();
Engine.Frame(0.1f);
Show("respawn by video");

// Forty frames along +x end at (40, 0, 20), which is the finish.
LevelScene.Drive(10, 4);
LevelScene.Enter(bus, scene.Finish);
// A 0 s frame first shows the state right at the finish. The 2 s frame then reaches the reward,
// and the last three follow the same delays as the loss chain.
foreach (var seconds in new[] { 0f, 2, 1.5f, 0.7f, 1.7f })
{
    Engine.Frame(seconds);
    Show("at the finish, " + seconds + " s later");
}

scene.CompleteDialog.GetComponent<GameCompleteScript>().NextButtonClicked();
Console.WriteLine("-- Next: scene " + Application.loadedLevelName + ", CurrentLevel " + PlayerPrefs.GetInt("CurrentLevel") + ", timeScale " + Time.timeScale);

// A local function that captures `scene` and `bus`. It reports the state as last set, without
// stepping time.
void Show(string step)
{
    // Only active objects are named, always in this fixed order.
    var up = new[] { scene.ObjectiveDialog, scene.PauseDialog, scene.FailImg, scene.WaitImg, scene.FailDialog, scene.RespawnButton,
        scene.CompleteImg, scene.Particles, scene.CompleteDialog, scene.PauseButton }.Where(g => g.activeSelf).Select(g => g.name);
    var camera = scene.MainCamera.GetComponent<VehicleCameraController>();
    Console.WriteLine("-- " + step);
    Console.WriteLine("   timer '" + scene.TimeText.text + "', speed '" + scene.SpeedText.text + "', needle " + scene.Needle.transform.localEulerAngles.z
        + ", timeScale " + Time.timeScale + ", up: " + string.Join(" ", up));
    Console.WriteLine("   bus at x " + bus.transform.position.x + " z " + bus.transform.position.z + (bus.GetComponent<Rigidbody>().isKinematic ? " kinematic" : "")
        + ", camera " + (camera.enabled ? "on" : "off") + " following " + camera.target?.gameObject.name
        + ", GPSound " + (GameObject.Find("GPSound").GetComponent<AudioSource>().isPlaying ? "on" : "off")
        + ", reward '" + scene.RewardText.text + "', UserCash " + PlayerPrefs.GetInt("UserCash") + ", totalLevels " + PlayerPrefs.GetInt("totalLevels"));
}
