// Stand-in for DOTween (DG.Tweening): DOTween.To and the Transform/UI shortcuts the game uses.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        { return Make(() => getter(), x => setter(x), endValue, duration, (a, b, t) => a + (b - a) * t); }
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        { return Make(() => getter(), x => setter(x), endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t)); }
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        { return Make(() => getter(), x => setter(x), endValue, duration, (a, b, t) => a + (b - a) * t); }
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        { return Make(() => getter(), x => setter(x), endValue, duration, (a, b, t) => a + (b - a) * t); }
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        { return Make(() => getter(), x => setter(x), endValue, duration, (a, b, t) => a + (b - a) * t); }

        internal static Tweener Make<T>(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target = null)
        {
            var tw = new Tweener { duration = duration, target = target };
            T start = default(T);
            tw.startup = () => start = getter();
            tw.apply = (t, atEnd) => setter(atEnd ? endValue : lerp(start, endValue, t));
            Tween.Add(tw);
            return tw;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        // axis 0 moves all three; 1 only x, 2 only y (the other axes keep their current values).
        static Tweener Move(Transform target, bool local, Vector3 to, int axis, float duration)
        {
            Vector3 from = Vector3.zero;
            var tw = new Tweener { duration = duration, target = target };
            tw.startup = () => from = local ? target.localPosition : target.position;
            tw.apply = (t, atEnd) =>
            {
                Vector3 v = atEnd ? to : Lerp(from, to, t), cur = local ? target.localPosition : target.position;
                if (axis == 1) v = new Vector3(v.x, cur.y, cur.z);
                if (axis == 2) v = new Vector3(cur.x, v.y, cur.z);
                if (local) target.localPosition = v; else target.position = v;
            };
            Tween.Add(tw);
            return tw;
        }

        /// <summary>
        /// snapping is ignored by every shortcut in this stub; in DOTween, true rounds the tweened
        /// values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        { return Move(target, false, endValue, 0, duration); }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        { return Move(target, true, endValue, 0, duration); }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        { return Move(target, true, new Vector3(endValue, 0, 0), 1, duration); }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        { return Move(target, true, new Vector3(0, endValue, 0), 2, duration); }

        static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, delta = Vector3.zero;
            var tw = new Tweener { duration = duration, target = target };
            tw.startup = () =>
            {
                from = local ? target.localEulerAngles : target.eulerAngles;
                delta = new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
            };
            tw.apply = (t, atEnd) =>
            {
                Quaternion q = Quaternion.Euler(atEnd ? endValue : from + delta * t);
                if (local) target.localRotation = q; else target.rotation = q;
            };
            Tween.Add(tw);
            return tw;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        { return Rotate(target, false, endValue, duration); }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        { return Rotate(target, true, endValue, duration); }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        { return DOTween.Make(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, Lerp, target); }

        // Jumps numJumps times (each a parabola of height jumpPower) while moving to endValue.
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            int n = Math.Max(1, numJumps);
            var seq = new Sequence { duration = duration, target = target };
            seq.startup = () => from = target.localPosition;
            seq.apply = (t, atEnd) =>
            {
                float f = t * n - (float)Math.Floor(t * n);
                target.localPosition = atEnd ? endValue : Lerp(from, endValue, t) + new Vector3(0, jumpPower * 4 * f * (1 - f), 0);
            };
            Tween.Add(seq);
            return seq;
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        { return DOTween.Make(() => target.fillAmount, v => target.fillAmount = v, Mathf.Clamp01(endValue), duration, (a, b, t) => a + (b - a) * t, target); }
        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        { return DOTween.Make(() => target.value, v => target.value = v, endValue, duration, (a, b, t) => a + (b - a) * t, target); }
    }
}
