/*
 * A rewarded-video button. At start it hides the assigned window and object when no video can be
 * shown. On click it plays a video and adds goldValue to the player's gold, but only when playback
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class ShowRewVideoOnClick : MonoBehaviour
{
    [Header("Window to hide if can not show")]
    public Window window;
    [Header("Game object to hide if can not show")]
    public GameObject go;

    public int goldValue = Constants.Default.ADD_GOLD;

    void Start()
    {
        if (!VideoManager.CanShowVideo())
        {
            if (window != null) window.Hide();
            if (go != null) go.SetActive(false);
        }
    }

    public void OnClick()
    {
        VideoManager.ShowVideo(result =>
        {
            // Skipped or failed playback grants nothing.
            if (result == ShowResult.Finished)
            {
                DataModel.PlayerInfo.Gold += goldValue;
            }
        });
    }
}
