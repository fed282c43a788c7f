/*
 * Turns the attached Button off for maxCooldown seconds after ResetCooldown is called on it while
 * it is interactable. Update counts the time down each frame and turns the button back on once it
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCooldown : MonoBehaviour {
    public float maxCooldown = 1.0f;

    private float coolDown;
    private Button _button;
    // Use this for initialization
    void Start () {
        _button = GetComponent<Button>();
    }
	
	// Update is called once per frame
	void Update () {
        if(coolDown <= 0.0f)
        {
            _button.interactable = true;
        }
        else
        {
            _button.interactable = false;

            coolDown -= Time.deltaTime;
        }
    }

    public void ResetCooldown()
    {
        // A call while the button is already off does not restart the countdown.
        if(_button.IsInteractable())
            coolDown = maxCooldown;
    }
}
