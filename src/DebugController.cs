/*
 * Persistent debug overlay that writes an FPS estimate from Time.smoothDeltaTime to textDebug
 * every half second.
 */
using UnityEngine;
using UnityEngine.UI;


public class DebugController : MonoBehaviour {

    public Text textDebug;

    private void Awake()
    {

        DontDestroyOnLoad(gameObject);
        // Destroys every Debug-tagged object except the first one found, so only one overlay
        // remains after scene loads.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Debug");

        for (int i = 1; i < objs.Length; i++)
        {
            Destroy(objs[i]);
        }
    }

    void Start ()
    {
        InvokeRepeating("ShowFPS", 0.5f, 0.5f);
    }
	
    void ShowFPS()
    {
        textDebug.text = "FPS:" + (1/Time.smoothDeltaTime).ToString();
    }
}
