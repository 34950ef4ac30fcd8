/*
 * Plays a video on click when one is available, with no callback and no reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowVideoOnClick : MonoBehaviour
{
    public void OnClick()
    {
        if (VideoManager.CanShowVideo())
        {
            VideoManager.ShowVideo(null);
        }
    }
}
