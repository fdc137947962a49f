// Stand-in for the UnityTimer library (akbiggs): only the members the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

// Calls onComplete after `duration` seconds (again and again when looped) and onUpdate with the
// seconds elapsed every frame. A timer whose owner was destroyed never fires and is dropped.
public class Timer
{
    readonly float duration;
    readonly bool isLooped;
    readonly Action onComplete;
    readonly Action<float> onUpdate;
    readonly bool useRealTime, hasOwner;
    readonly MonoBehaviour owner;
    float elapsed;
    bool done;

    Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped, bool useRealTime, MonoBehaviour owner)
    {
        this.duration = duration;
        this.onComplete = onComplete;
        this.onUpdate = onUpdate;
        this.isLooped = isLooped;
        this.useRealTime = useRealTime;
        this.owner = owner;
        hasOwner = (object)owner != null;
    }

    public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null,
        bool isLooped = false, bool useRealTime = false, MonoBehaviour autoDestroyOwner = null)
    {
        Timer timer = new Timer(duration, onComplete, onUpdate, isLooped, useRealTime, autoDestroyOwner);
        akbiggs.TimerRunner.Add(timer);
        return timer;
    }

    // A one-shot timer owned by owner.
    public static Timer Schedule(MonoBehaviour owner, float delay, Action action)
    {
        return Register(delay, action, null, false, false, owner);
    }

    // One frame; false once the timer is finished and can be dropped.
    internal bool Tick()
    {
        if (done || (hasOwner && owner == null)) return false;
        elapsed += useRealTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (onUpdate != null) onUpdate(elapsed);
        if (elapsed < duration) return true;
        if (isLooped) elapsed -= duration; else done = true;
        if (onComplete != null) onComplete();
        return !done;
    }
}

namespace akbiggs
{
    // Ticks every timer each frame, from the lazily (re-)created "[Timer]" object.
    internal sealed class TimerRunner : MonoBehaviour
    {
        static TimerRunner runner;
        static readonly List<Timer> timers = new List<Timer>();

        internal static void Add(Timer timer)
        {
            if (runner == null)
            {
                timers.Clear();
                GameObject go = new GameObject("[Timer]");
                runner = go.AddComponent<TimerRunner>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            timers.Add(timer);
        }

        void Update()
        {
            foreach (Timer t in timers.ToArray())
                if (!t.Tick()) timers.Remove(t);
        }
    }
}
