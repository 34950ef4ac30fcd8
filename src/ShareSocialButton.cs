/*
 * Opens the native share sheet with a localized description, the bundle link and an optional
 * image, reports the outcome to analytics and then hides the owning window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using VoxelBusters.NativePlugins;

public class ShareSocialButton : MonoBehaviour
{
    public RawImage image;
    public Window window;

    Texture2D texture;

    public void OnClick()
    {
        Share();
    }

    void Share()
    {
        // Without an image, the texture from an earlier share, or none, is attached.
        if(image!=null)
            texture = (Texture2D)image.mainTexture;

        var name = Configurator.Instance.CurrentConfiguration.name;
        var link = BundleUtilities.BundleLink;
        var desc = Localization.Format( "ShareDescKey", name, link );
        
        var shareView    = new ShareSheet();
        shareView.Text   = desc;
        shareView.URL    = link;
        shareView.AttachImage( texture );
        shareView.ExcludedShareOptions = ButtonSystemShare.ExcludedShareOptions;

        // set popover point
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();

        // show view
        NPBinding.Sharing.ShowView(shareView, FinishedSharing);
        GameAnalyticsEvents.Share();
    }

    void FinishedSharing (eShareResult _result)
    {
        string evName = "Image share finished";
        Hashtable parameters = new Hashtable();
        parameters.Add("result", _result.ToString());
        WellalorAnalytics.Report( evName, parameters );
        // The window is hidden for every result, with 0.1 passed to Hide.
        window.Hide(0.1f);
    }
}
