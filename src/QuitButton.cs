using UnityEngine;

/// <summary>
/// Button target for quitting the app.
/// </summary>
public class QuitButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void QuitApplication()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
}
