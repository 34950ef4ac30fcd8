// Stand-in for DOTween (DG.Tweening): tweens, their settings and the frame loop that advances them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate, started, killed;
        internal TweenCallback onComplete, onStart;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Host.Ticking += UpdateAll;
                Host.Resetting += () => active.Clear();
            }
            active.Add(t);
        }

        static void UpdateAll()
        {
            foreach (Tween t in active.ToArray())
                if (!t.killed) t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        protected abstract void Startup();
        protected abstract void Apply(float eased, bool atEnd);

        bool TargetGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return target != null && o == null;
        }

        void Advance(float dt)
        {
            if (TargetGone()) { Kill(false); return; }
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
                delay = 0;
            }
            if (!Begin()) return;
            elapsed += dt;
            if (elapsed >= duration) Finish();
            else Safe(() => Apply(EaseCalc.Evaluate(ease, elapsed / duration), false));
        }

        bool Begin()
        {
            if (started) return true;
            started = true;
            Safe(Startup);
            if (!killed && onStart != null) onStart();
            return !killed;
        }

        void Finish()
        {
            if (killed || !Begin()) return;
            Safe(() => Apply(1f, true));
            if (killed) return;
            killed = true;
            active.Remove(this);
            if (onComplete != null) onComplete();
        }

        // As DOTween's safe mode: a tween whose target went away stops instead of throwing.
        void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogWarning("DOTween safe mode, tween killed: " + e.Message); Kill(false); }
        }

        internal void Kill(bool completeFirst)
        {
            if (killed) return;
            if (completeFirst) { Finish(); if (killed) return; }
            killed = true;
            active.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float, bool> apply;
        protected override void Startup() { if (startup != null) startup(); }
        protected override void Apply(float eased, bool atEnd) { apply(eased, atEnd); }
    }

    /// <summary>
    /// Here Sequence derives from Tweener, whereas in DOTween Sequence and Tweener are separate
    /// subclasses of Tween; nothing can be appended to this one.
    /// </summary>
    public sealed class Sequence : Tweener { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.Kill(complete); }
    }
}
