/*
 * Loads the scene named by the LevelToLoad preference, or 4Player when it is unset.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadCurrentGameType : MonoBehaviour {
    public void LoadLevelNow()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("LevelToLoad", "4Player"));
    }
}
