/*
 * Activates the vehicle chosen in the menu and gives its VehicleController to the standard input,
 * so the player's controls drive that car.
 */
using UnityEngine;
using EVP;

public class MyVehicleManager : MonoBehaviour
{
    public GameObject[] Vehicles;
    public static GameObject SelectedVehicle;
    public int defeuldVehicle;
    void Awake()
    {
		// SelectedBus is 1-based: a stored 2 selects Vehicles[1].
		defeuldVehicle=PlayerPrefs.GetInt ("SelectedBus");
		defeuldVehicle--;
        SelectedVehicle = Vehicles[defeuldVehicle].gameObject;
        SelectedVehicle.SetActive(true);
        FindObjectOfType<VehicleStandardInput>().target = SelectedVehicle.GetComponent<VehicleController>();
    }
    public void ActiveVehicle()
    {
        Vehicles[defeuldVehicle].SetActive(true);
        SelectedVehicle = Vehicles[defeuldVehicle].gameObject;
    }
}
