// What the Level1 scene holds, built in code and wired as the scene's inspector would; the scene
// itself is engine data and is not written. The start and the tests build it the same way.
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class LevelScene
{
    public GameObject MainCamera, Gameplay, ObjectiveDialog, PauseDialog, CompleteDialog, FailDialog, RespawnButton;
    public GameObject CompleteImg, FailImg, WaitImg, PauseButton, Finish, Particles, FailZone, CheckPoint, Obstacle, Needle;
    /// <summary>
    /// Two buses, named Bus1 and Bus2. The tests expect the "SelectedBus" value of 2 set by Load to
    /// pick Buses[1].
    /// </summary>
    public GameObject[] Buses = new GameObject[2];
    public Text TimeText, RewardText, SpeedText;

    // Stores the save of a player coming from the main menu, loads "Level1" and builds its scene.
    public static LevelScene Load()
    {
        // PlayerPrefs is one static dictionary, so clearing it keeps the cash, unlocked levels or
        // speed of an earlier run or test from leaking into this one.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("SelectedBus", 2);
        PlayerPrefs.SetInt("CurrentLevel", 1);
        PlayerPrefs.SetInt("totalLevels", 1);
        PlayerPrefs.SetInt("UserCash", 0);
        // LoadLevel empties Engine.Objects and the pending Invokes, so it must run before the
        // constructor. Otherwise the objects just built would be cleared.
        Application.LoadLevel("Level1");
        return new LevelScene();
    }

    LevelScene()
    {
        // Scripts find these sounds by name with GameObject.Find, which only returns active
        // objects, so they are added active.
        foreach (var sound in new[] { "buttonclick", "GPSound", "CompleteSound", "Point", "HitSound" })
            Add(sound).AddComponent<AudioSource>();
        // The music plays on awake.
        GameObject.Find("GPSound").GetComponent<AudioSource>().Play();
        // Camera.main looks for an active object tagged "MainCamera", so the tag is needed for the
        // camera to be found.
        MainCamera = Add("Main Camera", true, "MainCamera");
        MainCamera.AddComponent<Camera>();
        MainCamera.AddComponent<VehicleCameraController>();
        MainCamera.AddComponent<cameraDetection>();
        Add("VehicleInput").AddComponent<VehicleStandardInput>();
        Add("GoogleAds").AddComponent<GoogleMobileAdsDemoScript>();

        ObjectiveDialog = Add("ObjectiveDialog");
        // Objects built inactive get no Awake, Start or Update from Engine.Frame, and
        // GameObject.Find cannot see them until something turns them on.
        PauseDialog = Add("PauseDialog", false);
        CompleteDialog = Add("CompleteDialog", false);
        CompleteDialog.AddComponent<GameCompleteScript>();
        FailDialog = Add("FailDialog", false);
        FailDialog.AddComponent<GameFailScript>();
        RespawnButton = Add("RespawnButton", false);
        CompleteImg = Add("CompleteImg", false);
        FailImg = Add("FailImg", false);
        WaitImg = Add("WaitImg", false);
        PauseButton = Add("PauseButton");
        PauseButton.AddComponent<ButtonHoverScript>();
        TimeText = Add("TimeText").AddComponent<Text>();
        RewardText = Add("RewardText").AddComponent<Text>();

        for (int i = 0; i < Buses.Length; i++)
        {
            // Both buses start inactive and tagged "Player". The tests expect the chosen one to be
            // switched on during the first frame.
            Buses[i] = Add("Bus" + (i + 1), false, "Player");
            Buses[i].AddComponent<Rigidbody>();
            // Enter passes the bus's first Collider to the trigger. Without one, the trigger would
            // receive null.
            Buses[i].AddComponent<Collider>();
            Buses[i].AddComponent<VehicleController>();
            Buses[i].AddComponent<VehicleAudio>();
            var respawn = Buses[i].AddComponent<RespawningCarScript>();
            // Every bus shares the one RespawnButton object.
            respawn.RespawnButton = RespawnButton;
            respawn.rotationCheckPoint = Quaternion.identity;
        }

        Gameplay = Add("Gameplay");
        var gameplay = Gameplay.AddComponent<GameplayScript>();
        // The steering buttons are built here only as a member of GameButtons and are not kept in
        // a field.
        gameplay.GameButtons = new[] { PauseButton, Add("SteeringButtons") };
        gameplay.TimeText = TimeText;
        // The level lasts 76 seconds. The tests read "1 : 15" one frame after OK.
        gameplay.LevelTime = 76;
        gameplay.GameCompleteDialog = CompleteDialog;
        gameplay.GameFailDialog = FailDialog;
        gameplay.RewardText = RewardText;
        gameplay.pausedialouge = PauseDialog;
        gameplay.completeimg = CompleteImg;
        gameplay.failimg = FailImg;
        gameplay.waitImg = WaitImg;
        Gameplay.AddComponent<ObjectiveDialogScript>().ObjectiveDialog = ObjectiveDialog;
        Gameplay.AddComponent<PauseMenuScript>().PauseDialog = PauseDialog;
        // The manager receives the same array object as Buses, not a copy, so scene.Buses and the
        // manager's Vehicles name the same buses.
        Gameplay.AddComponent<MyVehicleManager>().Vehicles = Buses;

        Finish = Add("Finish");
        Finish.AddComponent<Collider>();
        // Finish sits 40 units along x from the checkpoint. A bus that respawns there and faces +x
        // reaches it after 40 frames of Drive(10, …).
        Finish.transform.position = new Vector3(40, 0, 20);
        Particles = Add("FinishParticles", false);
        Finish.AddComponent<FinalPositionScript>().finishParticles = Particles;
        FailZone = Add("FailZone");
        FailZone.AddComponent<Collider>();
        FailZone.AddComponent<failScriptCol>();
        CheckPoint = Add("CheckPoint1", true, "checkPoint");
        CheckPoint.AddComponent<Collider>();
        CheckPoint.transform.position = new Vector3(0, 0, 20);
        // The road turns right here.
        CheckPoint.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
        // Scripts tell this obstacle apart by the tag "hittt".
        Obstacle = Add("Obstacle", true, "hittt");
        Obstacle.AddComponent<Collider>();

        var meter = Add("SpeedMeter").AddComponent<SpeedMeter>();
        // The chained assignment makes the SpeedText field and the meter's busSpeedText the same
        // Text object.
        meter.busSpeedText = SpeedText = Add("SpeedText").AddComponent<Text>();
        Needle = Add("Needle");
        meter.needle = Needle.transform;
    }

    /// <summary>
    /// Creating the GameObject registers it in Engine.Objects. The tag is set before the active
    /// state, and objects are active unless false is passed.
    /// </summary>
    static GameObject Add(string name, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        return go;
    }

    // Delivers OnTriggerEnter to both objects, as the engine does when the car enters a trigger.
    public static void Enter(GameObject car, GameObject trigger)
    {
        // The car is notified first, then the trigger. SendMessage calls OnTriggerEnter on every
        // script of the object that takes one argument.
        car.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
        trigger.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
    }

    // Frames of 0.1 s in which the chosen bus drives straight on, its speed stored as "BusSpeed"
    // as the vehicle's physics would.
    public static void Drive(float speed, float seconds)
    {
        // There are ten frames per second: Drive(10, 2) gives 20 frames of 1 unit each, which
        // moves the bus 20 units at timeScale 1.
        for (int frame = 0; frame < seconds * 10; frame++)
        {
            // The selected vehicle is read on every frame, so the bus moved is always the one
            // chosen at that moment.
            var bus = MyVehicleManager.SelectedVehicle.transform;
            // The speed is stored before the frame, so Update scripts such as the speedometer read
            // it in the same frame.
            PlayerPrefs.SetFloat("BusSpeed", speed);
            // Scaling by timeScale keeps the bus in place while the game is frozen or paused,
            // where timeScale is 0.
            bus.position += bus.forward * (speed * 0.1f * Time.timeScale);
            Engine.Frame(0.1f);
        }
    }
}
