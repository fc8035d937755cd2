// Stand-in for the EVP vehicle physics (namespace EVP), outside code that is not here: the scripts
// and fields that src/ uses, with no physics. The start stores the speed in PlayerPrefs "BusSpeed".
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour { }

    public class VehicleAudio : MonoBehaviour { }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }

    public class VehicleStandardInput : MonoBehaviour
    {
        public VehicleController target;
    }
}
