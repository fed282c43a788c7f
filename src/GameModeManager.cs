using UnityEngine;

public class GameModeManager : MonoBehaviour
{
    public enum GameMode { Arena, Race }
    /// <summary>
    /// This value is static and set in Start, so other Start methods may read the value from the
    /// previous scene, depending on order.
    /// </summary>
    public static GameMode currentGameMode;
    public GameMode myGameMode;
    
    // Start is called before the first frame update
    void Start()
    {
        currentGameMode = myGameMode;
    }
}
