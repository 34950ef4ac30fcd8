/*
 * Shows or hides the shared banner whenever the control type changes, and once four seconds after
 * Start. The banner shows only after the tutorial is completed, only once raceCount reaches the
 * banner_game setting (default 1), and never with wheel control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GyroBannerAds : MonoBehaviour
{
    /// <summary>
    /// Static, so the count outlives this component and is compared against banner_game.
    /// </summary>
    public static int raceCount = 0;

    void OnEnable()
    {
        Constants.Default.ControlTypeChanged += ChangeControlType;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(4f);
        ChangeControlType(Constants.Default.controllType);
    }

    void OnDisable()
    {
        Constants.Default.ControlTypeChanged -= ChangeControlType;
    }

    void ChangeControlType(Constants.ControllType controllType)
    {
        bool shouldShow;

        if (!TutorialLoadSwitcher.TutorialCompleted)
        {
            shouldShow = false;
        }
        else
        {
            shouldShow = raceCount >= WellalorConfig.Get<int>("banner_game", 1);
        }

        // Wheel control overrides both the tutorial and race-count checks.
        if (controllType == Constants.ControllType.WHEEL)
        {
            shouldShow = false;
        }

        if (shouldShow)
        {
            BannerAds.ShowAd();
        }
        else
        {
            BannerAds.HideAd();
        }
    }
}
