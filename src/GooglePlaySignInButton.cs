/*
 * Drives a Google Play Games sign-in button: it authenticates the local user through
 * Social.localUser and colors the button and label by connection state. A successful sign-in is
 * saved in the AuthenticateUser PlayerPrefs key, so Start signs in again by itself on later
 * launches. SignInOrOutNow switches between SignInNow and SignOutNow, and SignOutNow clears that
 * key.
 */
using UnityEngine;
using UnityEngine.UI;

public class GooglePlaySignInButton : MonoBehaviour {
    Button myButton;

    public Text myText;

    // Use this for initialization
    void Start () {
        myButton = GetComponent<Button>();
        if (PlayerPrefs.GetInt("AuthenticateUser") == 1)
        {
            SignInNow();
        }
    }

    // Update is called once per frame
    void Update () {
        // Polled each frame so the button tracks state changes from outside this script; while
        // connecting it stays yellow.
        if (Social.localUser.authenticated)
        {
            myButton.image.color = Color.green;
            myText.text = "Connected";
        }
        else if (myText.text != "Connecting...")
        {
            myButton.image.color = Color.red;
        }
    }

    public void SignInNow()
    {
        if (!Social.localUser.authenticated)
        {
            // Connecting color
            myButton.image.color = Color.yellow;
            myText.text = "Connecting...";

            // Activate makes PlayGamesPlatform the active Social platform, so the Authenticate
            // call below goes through Google Play Games.
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("logged into google play: " + success);
                    myButton.image.color = Color.green;
                    myText.text = "Connected";
                    CheckLevelProgress();
                    // Written only on success, so a failed attempt does not trigger an automatic
                    // sign-in on the next launch.
                    PlayerPrefs.SetInt("AuthenticateUser", 1);
                }
                else
                {
                    Debug.Log("logged into google play: " + success);
                    myButton.image.color = Color.red;
                    myText.text = "Connecting failed";
                }
            });
        }
    }

    public void SignInOrOutNow()
    {
        if (!Social.localUser.authenticated)
        {
            SignInNow();
        }
        else
        {
            SignOutNow();
        }
    }

    public void SignOutNow()
    {
        ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
        // The color is left to Update, which turns the button red once the user is no longer
        // authenticated and the label is not Connecting....
        myText.text = "Disconnected";
        PlayerPrefs.SetInt("AuthenticateUser", 0);
    }

    void CheckLevelProgress()
    {

    }

}
