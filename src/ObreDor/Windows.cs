/*
 * Shows window prefabs and tracks them in a stack, newest last. Show instantiates the prefab named
 * after the window type, makes sure it carries a Window, records the type and pushes it. The
 * readers first drop destroyed windows, so the count and the last window only cover live ones.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObreDor
{
    /// <summary>
    /// Opens window views from Resources/Windows under the main canvas and keeps them in a stack,
    /// newest last.
    /// </summary>
    public static class Windows
    {
        /// <summary>
        /// Shared across scenes because the class is static. Entries for destroyed windows stay
        /// until the next Prune.
        /// </summary>
        static readonly List<Window> stack = new List<Window>();

        public static Window Show(WindowType type)
        {
            // For example, WindowType.Booster loads Windows/Booster.
            var prefab = Resources.Load("Windows/" + type) as GameObject;
            var go = Object.Instantiate(prefab);
            go.name = type.ToString();
            var canvas = InstancePool.Get<MainCanvasManager>();
            // With no main canvas the window stays at the scene root. Under a canvas, false keeps
            // the prefab's local layout.
            if (canvas != null)
                go.transform.SetParent(canvas.transform, false);
            // A prefab without a Window component gets one added, so the stack always holds a
            // Window.
            var window = go.GetComponent<Window>();
            if (window == null)
                window = go.AddComponent<Window>();
            window.type = type;
            stack.Add(window);
            return window;
        }

        public static Window GetLastWindow()
        {
            Prune();
            // Null when no live window remains.
            return stack.Count > 0 ? stack[stack.Count - 1] : null;
        }

        public static int GetCountCreated()
        {
            Prune();
            return stack.Count;
        }

        internal static void Remove(Window window)
        {
            stack.Remove(window);
        }

        static void Prune()
        {
            // Unity's overloaded equality makes destroyed windows compare equal to null, so this
            // removes them too.
            stack.RemoveAll(w => w == null);
        }
    }
}
