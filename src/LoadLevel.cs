/*
 * Loads the scene named in levelToLoad, Arena by default, when LoadLevelNow is called.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {
    public string levelToLoad = "Arena";
    public void LoadLevelNow()
    {
        Application.LoadLevel(levelToLoad);
    }
}
