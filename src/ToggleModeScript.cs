/*
 * Links a Toggle to a level choice. Awake turns the toggle on when levelToLoad matches the saved
 * LevelToLoad. CheckIsOpen, when the toggle is on, opens the Animator panel, saves levelToLoad and
 * shows the optional button; when it is off, it closes the panel and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Enables a toggle to set PlayerPref "LevelToLoad" to a specified value
/// </summary>
public class ToggleModeScript : MonoBehaviour {
    private Animator _animator;
    private Toggle _toggle;
    public Button optionalButtonToSetActive;

    public string levelToLoad = "4Player";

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
            PlayerPrefs.SetString("LevelToLoad", levelToLoad);

            if (optionalButtonToSetActive)
            {
                optionalButtonToSetActive.gameObject.SetActive(true);
            }
        }
        else
        {
            _animator.SetBool("IsOpen", false);
            if (optionalButtonToSetActive)
            {
                optionalButtonToSetActive.gameObject.SetActive(false);
            }
        }
    }

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _toggle = GetComponent<Toggle>();

        // The unset default of 4Player matches LoadCurrentGameType's default, so with no saved
        // choice a toggle whose levelToLoad is 4Player starts switched on.
        if (levelToLoad == PlayerPrefs.GetString("LevelToLoad", "4Player"))
        {
            _toggle.isOn = true;
        }

        CheckIsOpen();
    }
}
