using UnityEngine;

public class DebugDeletePlayerPrefs : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Wipes every saved key, including the ad flags and the orbit formation, each time this
        // starts.
        PlayerPrefs.DeleteAll();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
