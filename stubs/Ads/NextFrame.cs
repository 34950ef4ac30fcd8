// Stand-in helper for the ad and push stand-ins: runs their answers on the next frame (Host.Ticking), dropped on Host.Resetting.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIns
{
    internal static class NextFrame
    {
        static List<Action> waiting = new List<Action>();
        static List<Action> due = new List<Action>();

        static NextFrame()
        {
            Host.Ticking += Tick;
            Host.Resetting += () => { waiting.Clear(); due.Clear(); };
        }

        public static void Run(Action action)
        {
            waiting.Add(action);
        }

        static void Tick()
        {
            var now = due;
            due = waiting;
            waiting = new List<Action>();
            foreach (var action in now)
                action();
        }
    }
}
