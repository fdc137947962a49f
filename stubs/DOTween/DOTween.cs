// Stand-in for DOTween (Demigiant): only the members the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Unset (the default of an Ease field) means the default ease, OutQuad.
    public enum Ease { Unset, Linear, InQuad, OutQuad, OutBounce }

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public static class DOTween
    {
        static DOTweenRunner runner;
        static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() { return new Sequence(); }

        // Every new tween is registered here; the runner (re-created after it was destroyed, dropping
        // the tweens of the old world) advances the top-level ones each frame.
        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<DOTweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            tweens.Add(t);
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
                if (t.active && !t.nested) t.Advance(dt);
            tweens.RemoveAll(t => !t.active || t.nested);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutBounce: return OutBounce(t);
                default: return 1 - (1 - t) * (1 - t); // OutQuad and Unset
            }
        }

        static float OutBounce(float t)
        {
            const float n1 = 7.5625f, d1 = 2.75f;
            if (t < 1 / d1) return n1 * t * t;
            if (t < 2 / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
            if (t < 2.5f / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
            t -= 2.625f / d1; return n1 * t * t + 0.984375f;
        }
    }

    // The behaviour that advances the tweens, on the lazily created "[DOTween]" object.
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }

    public abstract class Tween
    {
        internal float duration;          // one loop, in seconds
        internal int loops = 1;           // -1: for ever
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, active = true, nested, started;
        internal TweenCallback onComplete;
        float elapsed;

        internal Tween() { DOTween.Add(this); }

        // Full length including loops (infinite for endless loops).
        public float Duration() { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        public void Kill() { active = false; }
        public bool IsActive() { return active; }
        public bool IsPlaying() { return active; }

        // Top-level tweens only: moves on by dt, completes (OnComplete once) at the end; a tween
        // whose target was destroyed ends quietly.
        internal void Advance(float dt)
        {
            elapsed += dt;
            float full = Duration();
            bool done = elapsed >= full;
            if (!Goto(done ? full : elapsed)) { active = false; return; }
            if (done)
            {
                active = false;
                if (onComplete != null) onComplete();
            }
        }

        // Puts the tween `time` seconds into its full run (taking its start values the first
        // time); false when its target was destroyed.
        internal bool Goto(float time)
        {
            if (!started)
            {
                if (!Alive()) return false;
                started = true;
                Startup();
            }
            int loop;
            float u = 1;
            if (duration > 0 && time < Duration())
            {
                loop = (int)(time / duration);
                u = (time - loop * duration) / duration;
            }
            else loop = Math.Max(loops, 1) - 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) u = 1 - u;
            return Apply(DOTween.Evaluate(ease, u), loopType == LoopType.Incremental ? loop : 0);
        }

        internal abstract bool Alive();
        internal abstract void Startup();
        // f: eased fraction of one loop; loop: completed loops to add (Incremental only).
        internal abstract bool Apply(float f, int loop);
    }

    // A tween of one value of one target, built by the shortcut methods.
    public sealed class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Action<bool> startup;   // takes the start value (argument: relative)
        readonly Action<float> setter;   // sets the value at fraction f (0 start, 1 end)

        internal Tweener(UnityEngine.Object target, float duration, Action<bool> startup, Action<float> setter)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.setter = setter;
        }

        internal override bool Alive() { return !(target == null); }
        internal override void Startup() { startup(relative); }

        internal override bool Apply(float f, int loop)
        {
            if (target == null) return false;
            setter(f + loop);
            return true;
        }
    }

    // Appended and inserted tweens on one timeline; its ease (Linear by default) and loops apply
    // to the whole timeline. SetRelative has no effect on it.
    public sealed class Sequence : Tween
    {
        sealed class Entry
        {
            public float at, last = -1; // last: local time last applied, -1 before it first ran
            public Tween tween;
        }

        readonly List<Entry> entries = new List<Entry>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.nested = true;
            entries.Add(new Entry { at = atPosition, tween = t });
            duration = Math.Max(duration, atPosition + t.Duration());
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override bool Alive() { return true; }
        internal override void Startup() { }

        // Rewinds, in reverse order, the tweens whose local time went back, then moves on, in
        // order, those the timeline has reached whose local time went forward.
        internal override bool Apply(float f, int loop)
        {
            float pos = f * duration;
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                Entry e = entries[i];
                float local = Local(e, pos);
                if (e.last >= 0 && local < e.last && !Move(e, local)) return false;
            }
            foreach (Entry e in entries)
            {
                float local = Local(e, pos);
                if (pos >= e.at && local > e.last && !Move(e, local)) return false;
            }
            return true;
        }

        static float Local(Entry e, float pos) { return Math.Min(Math.Max(pos - e.at, 0), e.tween.Duration()); }

        bool Move(Entry e, float local)
        {
            bool firstEnd = e.last < e.tween.Duration() && local >= e.tween.Duration();
            e.last = local;
            if (!e.tween.active) return true;
            if (!e.tween.Goto(local)) return false;
            if (firstEnd && e.tween.onComplete != null) e.tween.onComplete();
            return true;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
