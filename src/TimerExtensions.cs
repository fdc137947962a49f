/*
 * Adds an AttachTimer extension to MonoBehaviour that forwards its arguments to Timer.Register,
 * passing that behaviour as the final argument.
 */
using UnityEngine;
using akbiggs;

static public class TimerExtensions
{
    public static Timer AttachTimer(this MonoBehaviour behaviour, float duration, System.Action onComplete, System.Action<float> onUpdate = null, bool isLooped = false, bool useRealTime = false)
    {
        return Timer.Register(duration, onComplete, onUpdate, isLooped, useRealTime, behaviour);
    }
}
