// Stand-in for VoxelBusters NativePlugins sharing, gallery, network check and popover UI: no device services, answers at once.
using UnityEngine;
using VoxelBusters.NativePlugins.MediaLibrary;

namespace VoxelBusters.NativePlugins.MediaLibrary
{
    public delegate void SaveImageToGalleryCompletion(bool saved);
}

namespace VoxelBusters.NativePlugins
{
    public delegate void SharingCompletion(eShareResult result);

    public enum eShareOptions { MESSAGE, MAIL, FB, TWITTER, WHATSAPP }

    public enum eShareResult { CLOSED }

    public class ShareSheet
    {
        public string Text { get; set; }
        public string URL { get; set; }
        public eShareOptions[] ExcludedShareOptions { get; set; }
        public Texture2D Image { get; private set; }

        public void AttachImage(Texture2D texture)
        {
            Image = texture;
        }
    }

    // No messaging apps exist on this host, so each service reports unavailable.
    public class Sharing
    {
        public ShareSheet LastSheet;

        public bool IsFBShareServiceAvailable() { return false; }
        public bool IsTwitterShareServiceAvailable() { return false; }
        public bool IsMailServiceAvailable() { return false; }
        public bool IsMessagingServiceAvailable() { return false; }
        public bool IsWhatsAppServiceAvailable() { return false; }

        /// <summary>
        /// Shows nothing and reports CLOSED before returning, whereas the native plugin shows a
        /// share sheet and reports when the user is done.
        /// </summary>
        public void ShowView(ShareSheet sheet, SharingCompletion onCompletion)
        {
            LastSheet = sheet;
            if (onCompletion != null)
                onCompletion(eShareResult.CLOSED);
        }
    }

    public class MediaLibraryService
    {
        public int SavedImageCount;

        /// <summary>
        /// Saves nothing; it only counts the call and always reports success.
        /// </summary>
        public void SaveImageToGallery(Texture2D texture, SaveImageToGalleryCompletion onCompletion)
        {
            SavedImageCount++;
            if (onCompletion != null)
                onCompletion(true);
        }
    }

    public class NetworkConnectivity
    {
        public bool IsConnected { get; set; }

        public void Initialise()
        {
            IsConnected = true;
        }
    }

    public class UI
    {
        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }
}
