using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens and closes the info panel via the Animator bool "isOpen", lowercase, unlike the "IsOpen"
/// used by the menus.
/// </summary>
public class InfoPanelAnimationControl : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OpenPanel()
    {
        GetComponent<Animator>().SetBool("isOpen", true);
    }

    public void ClosePanel()
    {
        GetComponent<Animator>().SetBool("isOpen", false);
    }
}
