// Stand-in for Google's interstitial ad script (GoogleMobileAdsDemoScript), an ad service that is
// not here: it logs that the interstitial was shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial()
    {
        Debug.Log("Google interstitial shown");
    }
}
