using UnityEngine;

public class BackToMenuScript : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Escape maps to the Android back key; GetKey fires every frame while held, so the load
        // can be requested more than once.
        if (Input.GetKey(KeyCode.Escape))
            Application.LoadLevel("MainMenu");

    }
}
