// Stand-in for HOTween (Holoville.HOTween): HOTween.To tweening fields/properties found by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear, EaseOutSine, EaseOutQuad, EaseOutExpo
    }

    /// <summary>
    /// Only these five options exist here; HOTween's TweenParms also offers settings such as Delay
    /// and Loops, which this stub lacks.
    /// </summary>
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float timeScale = 1f;
        internal TweenDelegate.TweenCallback onComplete, onUpdate;

        public TweenParms Prop(string propName, object endVal) { props.Add(new KeyValuePair<string, object>(propName, endVal)); return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms TimeScale(float scale) { timeScale = scale; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
        public TweenParms OnUpdate(TweenDelegate.TweenCallback function) { onUpdate = function; return this; }
    }

    public abstract class ABSTweenComponent
    {
        internal bool killed;
        public void Kill() { if (killed) return; killed = true; HOTween.tweens.Remove((Tweener)this); }
    }

    public class Tweener : ABSTweenComponent
    {
        class Plug { public Func<object> get; public Action<object> set; public Type type; public object from, to; }

        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        readonly List<Plug> plugs = new List<Plug>();
        float elapsed;
        bool started;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target; this.duration = duration; this.parms = parms;
            foreach (var p in parms.props)
            {
                Plug plug = null;
                for (Type t = target.GetType(); t != null && plug == null; t = t.BaseType)
                {
                    const BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                    FieldInfo fi = t.GetField(p.Key, f);
                    PropertyInfo pi = t.GetProperty(p.Key, f);
                    if (fi != null) plug = new Plug { type = fi.FieldType, get = () => fi.GetValue(target), set = v => fi.SetValue(target, v) };
                    else if (pi != null) plug = new Plug { type = pi.PropertyType, get = () => pi.GetValue(target), set = v => pi.SetValue(target, v) };
                }
                if (plug == null) { Debug.LogWarning("HOTween: no field or property " + p.Key + " on " + target.GetType().Name); continue; }
                plug.to = plug.type == typeof(float) || plug.type == typeof(int) ? Convert.ChangeType(p.Value, plug.type) : p.Value;
                plugs.Add(plug);
            }
        }

        /// <summary>
        /// Only float, int, Vector3, Vector2 and Color values interpolate here. Any other type,
        /// Quaternion included, throws on the first tick before the end, whereas HOTween has
        /// plugins for more types, Quaternion among them.
        /// </summary>
        static object Lerp(Type type, object a, object b, float t)
        {
            if (type == typeof(float)) return (float)a + ((float)b - (float)a) * t;
            if (type == typeof(int)) return (int)Math.Round((int)a + ((int)b - (int)a) * (double)t);
            if (type == typeof(Vector3)) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
            if (type == typeof(Vector2)) return (Vector2)a + ((Vector2)b - (Vector2)a) * t;
            if (type == typeof(Color)) return (Color)a + ((Color)b - (Color)a) * t;
            throw new NotSupportedException("HOTween stand-in cannot tween " + type.Name);
        }

        internal void Advance(float dt)
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            if (o == null && target is UnityEngine.Object) { Kill(); return; }
            if (!started)
            {
                started = true;
                foreach (Plug p in plugs) p.from = p.get();
            }
            elapsed += dt * parms.timeScale;
            bool done = elapsed >= duration;
            float e = done ? 1f : DG.Tweening.EaseCalc.Evaluate(ToEase(parms.ease), elapsed / duration);
            foreach (Plug p in plugs) p.set(done ? p.to : Lerp(p.type, p.from, p.to, e));
            if (parms.onUpdate != null) parms.onUpdate();
            if (done && !killed)
            {
                Kill();
                if (parms.onComplete != null) parms.onComplete();
            }
        }

        // HOTween's EaseInSine/EaseOutExpo... name the same curves as DOTween's InSine/OutExpo...
        static DG.Tweening.Ease ToEase(EaseType e)
        {
            return e == EaseType.Linear ? DG.Tweening.Ease.Linear : (DG.Tweening.Ease)Enum.Parse(typeof(DG.Tweening.Ease), e.ToString().Substring(4));
        }
    }

    public static class HOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        static bool hooked;

        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            if (!hooked)
            {
                hooked = true;
                Host.Ticking += () => { foreach (Tweener t in tweens.ToArray()) if (!t.killed) t.Advance(Time.deltaTime); };
                Host.Resetting += () => tweens.Clear();
            }
            var tw = new Tweener(p_target, p_duration, p_parms);
            tweens.Add(tw);
            return tw;
        }
    }
}

namespace Holoville.HOTween
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween.Core
{
    public class TweenEvent { }
}
