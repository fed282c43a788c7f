/*
 * Opens the platform's achievements screen through Unity's Social API.
 */
using UnityEngine;

public class ShowAchievements : MonoBehaviour
{

    public void ShowAchievementsNow()
    {
        Social.ShowAchievementsUI();
    }
}
