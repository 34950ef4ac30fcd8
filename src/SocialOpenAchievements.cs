/*
 * Opens the social achievements screen when the object is clicked.
 */
using UnityEngine;

public class SocialOpenAchievements : MonoBehaviour
{
    private void OnClick()
    {
        SocialPlayer.OpenAchievements();
    }
}
