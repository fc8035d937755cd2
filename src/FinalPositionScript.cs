using UnityEngine;
using EVP;

public class FinalPositionScript : MonoBehaviour {

    public GameObject finishParticles;

    /// <summary>
    /// Only the "Player" tag triggers completion, once and only while the level is neither won nor
    /// lost; the complete screen follows two seconds later.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && !GameplayScript.isGameComplete)
        {
            GameplayScript.isGameComplete = true;
            FindObjectOfType<VehicleCameraController>().enabled = false;
            finishParticles.SetActive(true);
            // Invoke runs on scaled time, so this delay stalls while timeScale is 0.
            Invoke("CompCall", 2f);
        }
    }
    void CompCall()
    {
        FindObjectOfType<GameplayScript>().ShowGameComplete();
    }
    
	
}
