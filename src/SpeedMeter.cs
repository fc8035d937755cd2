/*
 * Reads the stored speed each frame, triples its magnitude, and shows it both as whole-number text
 * and as a needle rotation about Z.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;


public class SpeedMeter : MonoBehaviour
{

    private float BusSpeed;
    private float minSpeed;
    public Text busSpeedText;

    public Transform needle;


    private float maxSpeed = 100f;

    private float minangle = 75f;
    private float maxAngle = -160f;

    private float finalAngle;

    void Start()
    {

    }

    void Update()
    {
        BusSpeed = PlayerPrefs.GetFloat("BusSpeed") * 3;
        if (BusSpeed < 0)
        {
            BusSpeed = BusSpeed * -1;
        }
        busSpeedText.text = (int)BusSpeed + string.Empty;
        // For example, a stored 20 gives 60, so the angle is 60 / 100 * -160 * 0.5 = -48 degrees.
        finalAngle = BusSpeed / maxSpeed * maxAngle * 0.5f;
        needle.transform.localEulerAngles = new Vector3(0, 0, finalAngle);
    }
}
