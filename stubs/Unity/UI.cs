// Stand-in for Unity's UI (UnityEngine canvas types, UnityEngine.UI, UnityEngine.Events and
// UnityEngine.EventSystems): plain, nothing is laid out or drawn and no pointer is read: components
// keep their settings, and the host presses a button by invoking its onClick.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public string sortingLayerName = "Default";
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        float a = 1f;
        public float alpha { get => a; set => a = Math.Clamp(value, 0f, 1f); }
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }

        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
        public Vector2 referenceResolution = new Vector2(800, 600);
    }

    public class GraphicRaycaster : Behaviour { }

    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { } // no layout here
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { if (call != null) calls.Add(call); }

        // In the order added; listeners added meanwhile wait for the next call.
        public void Invoke()
        {
            foreach (var c in calls.ToArray()) c();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }

        // Called by Core by name.
        private void OnEnable() => current = this;
        private void OnDisable() { if (ReferenceEquals(current, this)) current = null; }
    }

    public abstract class BaseInputModule : Behaviour { }

    [RequireComponent(typeof(EventSystem))]
    public class StandaloneInputModule : BaseInputModule { }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here. Unity keeps it to back the data's
        /// currentInputModule and selectedObject properties.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
