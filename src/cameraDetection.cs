/*
 * Logs this object's own tag on every collision it receives.
 */
using UnityEngine;

public class cameraDetection : MonoBehaviour
{

    void OnCollisionEnter(Collision col)
    {
        print(gameObject.tag);
    }
}
