/*
 * Logs a message when this object is pressed, both through a PointerDown entry added to an
 * EventTrigger at runtime and through Unity's OnMouseDown collider callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 测试finger客户端,无法获取COllider的问题
/// </summary>
public class TestCollider : MonoBehaviour
{
    void Start()
    {
        AddEventTrigger(gameObject.transform, EventTriggerType.PointerDown, OnEventClick);
    }

    void Update()
    {

    }

    void OnMouseDown()
    {
        Debug.Log("TestCollider-OnMouseDown()：");
    }

    public void AddEventTrigger(Transform insObject, EventTriggerType eventType, UnityAction<BaseEventData> myFunction)
    {
        // Reuses an existing EventTrigger or adds one; each call appends a new entry, so repeated
        // calls for one event invoke the handler repeatedly.
        EventTrigger et = insObject.GetComponent<EventTrigger>();
        if (et == null)
        {
            et = insObject.gameObject.AddComponent<EventTrigger>();
        }

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback.AddListener(myFunction);
        et.triggers.Add(entry);
    }

    public void OnEventClick(BaseEventData data)
    {
        Debug.Log("TestCollider-OnEventClick()：");
    }
}
