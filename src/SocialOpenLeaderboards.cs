/*
 * Opens the social leaderboards screen when the object is clicked.
 */
using UnityEngine;

public class SocialOpenLeaderboards : MonoBehaviour
{
    private void OnClick()
    {
        SocialPlayer.OpenLeaderboards();
    }
}
