using UnityEngine;

public class failScriptCol : MonoBehaviour
{
    /// <summary>
    /// Separate from RespawningCarScript.isFail. It is reset in Start and on respawn, so game over
    /// is shown at most once per failure.
    /// </summary>
    public static bool isFail;
    // Start is called before the first frame update
    void Start()
    {
        isFail = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && !isFail)
        {
            print("FailCollider");
            FindObjectOfType<GameplayScript>().ShowGameOver();
            isFail = true;
        }

    }
}
