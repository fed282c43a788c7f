/*
 * Links a Toggle to a game type. Awake turns the toggle on when myGameType matches the saved
 * GameType, with 1Player used when the key is unset. CheckIsOpen opens or closes the Animator
 * panel and, when the toggle is on, saves myGameType.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enables a toggle to set PlayerPref "GameType" to a specified value
/// </summary>
public class ToggleScript : MonoBehaviour {
    private Animator _animator;
    private Toggle _toggle;
    public string myGameType = "2Player";

    public bool isOpen
    {
        get { return _animator.GetBool("IsOpen");  }
        set { _animator.SetBool("IsOpen", value);  }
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

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _toggle = GetComponent<Toggle>();

        if (myGameType == PlayerPrefs.GetString("GameType", "1Player"))
        {
            _toggle.isOn = true;
        }

        // Called directly so the panel and the saved GameType match the toggle even when isOn was
        // already true.
        CheckIsOpen();
    }
}
