// Stand-in for the Unity engine's UI and event system: Image, Text, Toggle, RectTransform,
// EventTrigger, pointer events and UnityEvent, as the game's scripts use them.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Its transform's position is the place of its pivot on the screen, as on an overlay canvas.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta, pivot, anchoredPosition;

        public Vector3 localScale
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Always returns true and ignores cam and the rect's scale and rotation, giving just the
        /// offset from the transform's position; Unity maps the point into the rect's local space
        /// and returns false when it cannot reach the rect's plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.transform.position.x, screenPoint.y - rect.transform.position.y);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;

        public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
    }

    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerDown = 2
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class EventTrigger : Component
    {
        public List<Entry> triggers = new List<Entry>();

        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
    }
}
