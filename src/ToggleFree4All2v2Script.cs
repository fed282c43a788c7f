/*
 * Runs one of the free-for-all/2vs2 toggles. Each frame the toggle is interactable only while the
 * p4 toggle is on, and it turns itself on when the saved GameType equals myGameType. CheckIsOpen
 * sets the Animator's IsOpen from the toggle and, when the toggle is on, saves myGameType as the
 * GameType.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleFree4All2v2Script : MonoBehaviour {
    private Toggle _toggle;
    private Animator _animator;
    public GameObject p4;
    public string myGameType = "4Player";

    private void Awake()
    {
        _toggle = GetComponent<Toggle>();
        _animator = GetComponent<Animator>();
        CheckIsOpen();
    }

    // Update is called once per frame
    void Update () {
        if (!p4.GetComponent<Toggle>().isOn)
        {
            _toggle.interactable = false;
        }
        else
        {
            _toggle.interactable = true;
            if (PlayerPrefs.GetString("GameType") == myGameType)
            {
                _toggle.isOn = true;
            }
        }
	}

    public void CheckIsOpen()
    {
        if (_toggle.isOn)
        {
            _animator.SetBool("IsOpen", true);
            PlayerPrefs.SetString("GameType", myGameType);
        }
        else
        {
            _animator.SetBool("IsOpen", false);
        }
    }

    public void SetIsOpen(bool value)
    {
        GetComponent<Animator>().SetBool("IsOpen", value);
    }
}
