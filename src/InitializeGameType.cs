using UnityEngine;

public class InitializeGameType : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Written only when absent so a saved choice survives restarts.
        if (!PlayerPrefs.HasKey("GameType"))
        {
            PlayerPrefs.SetString("GameType", "1Player");
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
