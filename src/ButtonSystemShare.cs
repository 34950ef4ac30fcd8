/*
 * On click, builds a localized message from the current race's bonus points and the configured
 * name and URL, then opens the native share sheet. Share targets whose services report unavailable
 * are excluded, and the sheet's completion result is reported to analytics.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using CodeStage.AntiCheat.ObscuredTypes;

public class ButtonSystemShare : MonoBehaviour
{
    public void OnClick()
    {
        ObscuredFloat pointsRace = DataModel.RaceManager.CurrentRace.PointsWithBonus;
        // The explicit cast reads the plain float from the obscured value, and F0 below formats it
        // with no decimals, so 152.7 becomes "153".
        float v = (float)pointsRace;
        Configuration config = Configurator.Instance.CurrentConfiguration;
        string message = Localization.Format("SharePointsKey", v.ToString("F0"), config.name, config.URL);
        ShareURLUsingShareSheet(config.URL, message);
    }

    void ShareURLUsingShareSheet(string url, string text)
    {
        ShareSheet _shareSheet = new ShareSheet();

        _shareSheet.Text = text;
        _shareSheet.URL = url;
        _shareSheet.ExcludedShareOptions = ExcludedShareOptions;

        // Anchors the share popover at the last touch position before the view is shown.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareSheet, FinishedSharing);
        GameAnalyticsEvents.Share();
    }

    /// <summary>
    /// Built anew on each read, so it reflects service availability at that moment; an empty array
    /// excludes nothing.
    /// </summary>
    public static eShareOptions[] ExcludedShareOptions
    {
        get
        {
            List<eShareOptions> excludedShareOptions = new List<eShareOptions>();

            if (!NPBinding.Sharing.IsFBShareServiceAvailable())
                excludedShareOptions.Add(eShareOptions.FB);

            if (!NPBinding.Sharing.IsTwitterShareServiceAvailable())
                excludedShareOptions.Add(eShareOptions.TWITTER);

            if (!NPBinding.Sharing.IsMailServiceAvailable())
                excludedShareOptions.Add(eShareOptions.MAIL);

            if (!NPBinding.Sharing.IsMessagingServiceAvailable())
                excludedShareOptions.Add(eShareOptions.MESSAGE);

            if (!NPBinding.Sharing.IsWhatsAppServiceAvailable())
                excludedShareOptions.Add(eShareOptions.WHATSAPP);

            return excludedShareOptions.ToArray();
        }
    }

    void FinishedSharing(eShareResult _result)
    {
        string eventId = "Share finished";
        var hashParams = new Hashtable() { { "result", _result.ToString() } };
        LaikaAnalytics.Report(eventId, hashParams);
    }

}
