// Stand-in for VoxelBusters Utility TextureExtensions: a screenshot is a blank texture of the screen's size.
using System;
using System.Collections;
using UnityEngine;

namespace VoxelBusters.Utility
{
    public static class TextureExtensions
    {
        public static IEnumerator TakeScreenshot(Action<Texture2D> onCompletion)
        {
            yield return new WaitForEndOfFrame();
            onCompletion(new Texture2D(Screen.width, Screen.height));
        }
    }
}
