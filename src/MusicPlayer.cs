/*
 * Keeps a single music player alive across scene loads. A new copy destroys itself if another
 * object tagged MusicPlayer already exists (the count includes itself) or if the active scene is
 * MainMenu. The copy that survives destroys itself once the active scene changes to MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicPlayer : MonoBehaviour {
	// Use this for initialization
	void Start () {
        int musicPlayerCount = GameObject.FindGameObjectsWithTag("MusicPlayer").Length;
        if (musicPlayerCount > 1 || SceneManager.GetActiveScene().name == "MainMenu")
            Destroy(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
        }
        SceneManager.activeSceneChanged += DestroyOnMainMenu;
	}

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= DestroyOnMainMenu;
    }

    private void DestroyOnMainMenu(Scene previousScene, Scene newScene)
    {
        Debug.Log("Scene changed");
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            Destroy(gameObject);
        }
    }
}
