using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world with the example's scenes registered.</summary>
public abstract class World
{
    protected World()
    {
        Engine.Reset();
        Scenes.Register();
    }

    /// <summary>
    /// Loads a match scene for the game type and runs its first two frames: the players that the
    /// spawner switches on start in the second.
    /// </summary>
    protected static PlayerSpawner Load(string gameType, string scene = "Arena")
    {
        PlayerPrefs.SetString("GameType", gameType);
        PlayerPrefs.SetString("LevelToLoad", scene);
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
        return Object.FindObjectOfType<PlayerSpawner>();
    }

    protected static void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    /// <summary>A bot cloned from the prefab that the bot spawners hold.</summary>
    protected static GameObject Bot(PlayerSpawner spawner) =>
        Object.Instantiate(spawner.singlePlayerBotSpawners[0].GetComponent<BehaviourSpawnObject>().objectToSpawn);

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject[] Pucks() => GameObject.FindGameObjectsWithTag("Puck");
}
