/*
 * Saves a global sound on/off switch in the SoundOn PlayerPrefs key as 1 or 0. The switch is
 * applied by setting AudioListener.volume to 1 or 0 and by swapping the button sprite to match.
 * Awake restores the stored state, or writes 1 when the key is absent, and SwitchSound flips it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOff : MonoBehaviour {

    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    void Awake()
    {
        if (PlayerPrefs.HasKey("SoundOn"))
        {
            if(PlayerPrefs.GetInt("SoundOn") == 1)
            {
                GetComponent<Button>().image.sprite = soundOnSprite;
                AudioListener.volume = 1;
            }
            else if(PlayerPrefs.GetInt("SoundOn") == 0)
            {
                GetComponent<Button>().image.sprite = soundOffSprite;
                AudioListener.volume = 0;
            }
        }
        else
        {
            PlayerPrefs.SetInt("SoundOn", 1);
            GetComponent<Button>().image.sprite = soundOnSprite;
            AudioListener.volume = 1;
        }
    }

    public void SwitchSound()
    {
        // A stored value other than 0 or 1 matches neither branch, so the switch then does
        // nothing.
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            PlayerPrefs.SetInt("SoundOn", 0);
            GetComponent<Button>().image.sprite = soundOffSprite;
            AudioListener.volume = 0;
        }
        else if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            PlayerPrefs.SetInt("SoundOn", 1);
            GetComponent<Button>().image.sprite = soundOnSprite;
            AudioListener.volume = 1;
        }
    }
}
