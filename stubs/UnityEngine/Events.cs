// Stand-in for the Unity engine: UnityEvent (UnityEngine.Events) and the event triggers (UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // Persistent listeners stand for the calls the editor saves in a scene or prefab: a target and a method
    // name. Instantiate points them at the copies; listeners added in code are not copied, as in Unity.
    public abstract class UnityEventBase
    {
        private List<KeyValuePair<Object, string>> m_Persistent = new List<KeyValuePair<Object, string>>();

        // For the host, as the editor does when a call is set in the inspector.
        public void AddPersistentListener(Object target, string methodName)
        {
            m_Persistent.Add(new KeyValuePair<Object, string>(target, methodName));
        }

        /// <summary>
        /// Unlike Unity, a persistent call keeps no saved argument: Engine.Call passes the event's
        /// own arguments to a matching method, or calls a parameterless method of that name with
        /// none.
        /// </summary>
        protected void InvokePersistent(object[] args)
        {
            foreach (KeyValuePair<Object, string> call in m_Persistent.ToArray())
            {
                if (call.Key != null) Engine.Call(call.Key, call.Value, args);
            }
        }

        protected abstract void ClearRuntime();

        internal UnityEventBase CloneRemapped(Func<Object, Object> remap)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.m_Persistent = m_Persistent.Select(p => new KeyValuePair<Object, string>(remap(p.Key), p.Value)).ToList();
            copy.ClearRuntime();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in m_Calls.ToArray()) call();
        }

        protected override void ClearRuntime() { m_Calls = new List<UnityAction>(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
        }

        protected override void ClearRuntime() { m_Calls = new List<UnityAction<T0>>(); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only three of Unity's many trigger types exist here, and EventTrigger answers only these
    /// three pointer messages.
    /// </summary>
    public enum EventTriggerType { PointerDown, PointerUp, PointerClick }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown(PointerEventData data) { Execute(EventTriggerType.PointerDown, data); }
        public void OnPointerUp(PointerEventData data) { Execute(EventTriggerType.PointerUp, data); }
        public void OnPointerClick(PointerEventData data) { Execute(EventTriggerType.PointerClick, data); }

        private void Execute(EventTriggerType type, BaseEventData data)
        {
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == type) entry.callback.Invoke(data);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
    }
}
