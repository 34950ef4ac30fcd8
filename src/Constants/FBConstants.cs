/*
 * Holds constants for social sharing: a local avatar file path, link and image URLs, and key
 * strings for link and share captions. UserAvatar joins Application.persistentDataPath with a
 * fixed file name on each read, so the result follows the platform's writable data folder.
 */
using UnityEngine;
using System;

namespace Constants
{
    public static class FBConstants
    {
        private const string FILE_NAME = "user.png";

        public static String UserAvatar
        {
            get
            {
                return System.IO.Path.Combine(Application.persistentDataPath, FILE_NAME);   
            }
        }
        public const string LINK = "http://links.example/fb";
        public const string LINK_CAPTION_KEY = "LinkCaptionKey";
        public const string LINK_NAME_KEY = "LinkNameKey";

        public const string SHARE_CAPTION_KEY = "ShareCaptionKey";
        public const string SHARE_DESCRIPTION_KEY = "ShareDescriptionKey";

        public const string IMAGE_DEFAULT = "https://images.example/default.png";

    }
}
