// Stand-in for the tweening library: tweens, eases, loops, delayed calls and the shortcut extensions the game uses.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, OutExpo }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    /// <summary>A running animation of a value (or a bare timer). Its values are kept as float arrays.</summary>
    public partial class Tween
    {
        internal object target, id;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// Tweens here default to Linear, while DOTween's default ease is OutQuad. A tween with no
        /// SetEase therefore moves at an even pace in this stub instead of slowing toward its end.
        /// Only Linear and OutExpo exist here; DOTween defines many more eases.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal AnimationCurve curve;
        internal bool ignoreTimeScale, relative, shortestAngles, started, active = true;
        internal TweenCallback onUpdate, onComplete;
        internal Func<float[]> getter;
        internal Action<float[]> setter;
        internal float[] endValue, from, to;

        /// <summary>Stops the tween where it is; OnComplete does not fire.</summary>
        public void Kill()
        {
            // DOTween's Kill takes an optional complete flag, but this one takes none. Here,
            // jumping to the end before killing needs a separate Complete call first, as
            // DOTween.Kill below does.
            if (!active) return;
            active = false;
            DOTween.tweens.Remove(this);
        }

        /// <summary>Jumps to the end value and fires OnComplete. Does nothing on an infinite loop or a dead tween.</summary>
        public void Complete()
        {
            if (!active || loops < 0 || IsTargetGone()) return;
            if (!started) Begin();
            Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
            Finish();
        }

        bool IsTargetGone() => target is UnityEngine.Object o && o == null;

        void Begin()
        {
            started = true;
            if (getter == null) return;
            from = getter();
            to = new float[from.Length];
            for (int i = 0; i < to.Length; i++)
            {
                to[i] = relative ? from[i] + endValue[i] : endValue[i];
                if (shortestAngles) to[i] = from[i] + Mathf.Repeat(to[i] - from[i] + 180f, 360f) - 180f;
            }
        }

        void Apply(float t)
        {
            if (setter == null) return;
            float e = curve != null ? curve.Evaluate(t) : Eval(ease, t);
            var v = new float[from.Length];
            for (int i = 0; i < v.Length; i++) v[i] = from[i] + (to[i] - from[i]) * e;
            setter(v);
            onUpdate?.Invoke();
        }

        void Finish()
        {
            active = false;
            DOTween.tweens.Remove(this);
            onComplete?.Invoke();
        }

        internal void Step(float dt)
        {
            if (IsTargetGone()) { Kill(); return; }
            elapsed += dt;
            if (elapsed < delay) return;
            if (!started) Begin();
            float t = elapsed - delay;
            if (loops >= 0 && t >= duration * loops)
            {
                Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
                Finish();
                return;
            }
            int loop = duration > 0f ? (int)(t / duration) : 0;
            float p = duration > 0f ? (t - loop * duration) / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            Apply(p);
        }

        static float Eval(Ease e, float t)
        {
            switch (e)
            {
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                default: return t;
            }
        }
    }

    public partial class Tweener : Tween { }

    /// <summary>Runs every tween once per frame from the library's hidden object.</summary>
    public partial class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Tick();
    }

    public static partial class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        static DOTween() { Host.OnReset += () => { tweens.Clear(); runner = null; }; }

        internal static T Add<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Tick()
        {
            foreach (var t in tweens.ToArray())
                if (t.active) t.Step(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        internal static Tweener Make(object target, Func<float[]> get, Action<float[]> set, float[] end, float duration)
            => Add(new Tweener { target = target, getter = get, setter = set, endValue = end, duration = duration });

        /// <summary>Kills every tween whose id or target is targetOrId (with complete, jumping each to its end first); returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)))
                {
                    if (complete) t.Complete();
                    t.Kill();
                    n++;
                }
            return n;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Make(null, () => new[] { getter() }, v => setter(v[0]), new[] { endValue }, duration);

        internal static float[] V(Vector2 v) => new[] { v.x, v.y };
        internal static float[] V(Vector3 v) => new[] { v.x, v.y, v.z };
        internal static float[] V(Color c) => new[] { c.r, c.g, c.b, c.a };
        internal static Vector2 V2(float[] a) => new Vector2(a[0], a[1]);
        internal static Vector3 V3(float[] a) => new Vector3(a[0], a[1], a[2]);
        internal static Color C(float[] a) => new Color(a[0], a[1], a[2], a[3]);
    }

    public static partial class DOVirtual
    {
        /// <summary>Calls callback once after delay seconds (unscaled time unless ignoreTimeScale is false).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
            => DOTween.Add(new Tweener { delay = delay, onComplete = callback, ignoreTimeScale = ignoreTimeScale });
    }

    /// <summary>Chained settings. They take effect when the tween starts playing (the next frame at the earliest).</summary>
    public static partial class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>loops: -1 forever; 0 counts as 1.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    /// <summary>The snapping parameters are kept for the callers that pass them; every caller passes false, so values are never rounded.</summary>
    public static partial class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => DOTween.Make(t, () => DOTween.V(t.localScale), v => t.localScale = DOTween.V3(v), DOTween.V(endValue), duration);
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
            => DOTween.Make(t, () => DOTween.V(t.position), v => t.position = DOTween.V3(v), DOTween.V(endValue), duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.Make(t, () => DOTween.V(t.localPosition), v => t.localPosition = DOTween.V3(v), DOTween.V(endValue), duration);
        /// <summary>Fast: each Euler angle turns the short way (0 to 270 turns -90).</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tw = DOTween.Make(t, () => DOTween.V(t.localEulerAngles), v => t.localEulerAngles = DOTween.V3(v), DOTween.V(endValue), duration);
            tw.shortestAngles = true;
            return tw;
        }
        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.Make(t, () => DOTween.V(t.anchoredPosition3D), v => t.anchoredPosition3D = DOTween.V3(v), DOTween.V(endValue), duration);
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
            => DOTween.Make(t, () => new[] { t.anchoredPosition.x }, v => t.anchoredPosition = new Vector2(v[0], t.anchoredPosition.y), new[] { endValue }, duration);
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
            => DOTween.Make(t, () => new[] { t.anchoredPosition.y }, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v[0]), new[] { endValue }, duration);
        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
            => DOTween.Make(t, () => DOTween.V(t.sizeDelta), v => t.sizeDelta = DOTween.V2(v), DOTween.V(endValue), duration);
        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
            => DOTween.Make(g, () => DOTween.V(g.color), v => g.color = DOTween.C(v), DOTween.V(endValue), duration);
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
            => DOTween.Make(r, () => DOTween.V(r.color), v => r.color = DOTween.C(v), DOTween.V(endValue), duration);
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
            => DOTween.Make(g, () => new[] { g.alpha }, v => g.alpha = v[0], new[] { endValue }, duration);
        public static Tweener DOFillAmount(this Image i, float endValue, float duration)
            => DOTween.Make(i, () => new[] { i.fillAmount }, v => i.fillAmount = v[0], new[] { endValue }, duration);
        /// <summary>Kills the tweens whose target is this component (a RectTransform is its object's transform).</summary>
        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
    }
}
