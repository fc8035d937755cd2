using UnityEngine;

public class failScriptCol : MonoBehaviour
{
    /// <summary>
    /// Separate from RespawningCarScript.isFail. It is reset in Start, so game over is shown at
    /// most once per scene load.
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
