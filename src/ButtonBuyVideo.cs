/*
 * On click, plays a video ad and credits the player with Constants.Default.ADD_GOLD gold, but only
 * if the video was watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ButtonBuyVideo : MonoBehaviour
{
    void OnClick()
    {
        VideoManager.ShowVideo((result) =>
                                   {
                                       if (result != ShowResult.Finished)
                                           return;

                                       DataModel.PlayerInfo.Gold += Constants.Default.ADD_GOLD;
                                   });
    }
}
