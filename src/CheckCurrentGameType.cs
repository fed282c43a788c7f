/*
 * On start, switches on the Toggle that matches the GameType saved in PlayerPrefs, so the menu
 * shows the stored choice; a missing key counts as 1Player.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckCurrentGameType : MonoBehaviour {
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;
    public GameObject freeForAll;
    public GameObject twoVsTwo;

	// Use this for initialization
	void Start () {
        // Only this first lookup supplies the 1Player default; the later lookups run only when
        // some other value is stored, and a value matching none of them turns on no toggle.
        if (PlayerPrefs.GetString("GameType", "1Player") == "1Player")
        {
            p1.GetComponent<Toggle>().isOn = true;
        }
        else if (PlayerPrefs.GetString("GameType") == "2Player")
        {
            p2.GetComponent<Toggle>().isOn = true;
        }
        else if (PlayerPrefs.GetString("GameType") == "3Player")
        {
            p3.GetComponent<Toggle>().isOn = true;
        }
        else if (PlayerPrefs.GetString("GameType") == "4Player")
        {
            p4.GetComponent<Toggle>().isOn = true;
        }
        else if (PlayerPrefs.GetString("GameType") == "2vs2")
        {
            // 2vs2 is a four-player setup, so p4 is switched on together with the twoVsTwo toggle.
            p4.GetComponent<Toggle>().isOn = true;
            twoVsTwo.GetComponent<Toggle>().isOn = true;
        }
    }

    // Update is called once per frame
    void Update () {
	}
}
