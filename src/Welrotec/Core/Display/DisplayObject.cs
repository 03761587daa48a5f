/*
 * Wraps a Unity object in flash-style members: x and y convert its local position to flash pixels,
 * and a table of listeners, keyed by event name or id, backs the add, remove and dispatch methods.
 * Update dispatches ENTER_FRAME each frame, which per-frame code such as counters and tweens
 * listens for. Dispose marks the object deleted, drops every listener and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using Welrotec.Core.Events;

namespace Welrotec.Core.Display
{
    /// <summary>
    /// Flash-like display object on a Unity object. x and y are the local flash position (y down,
    /// 100 px a Unity unit); ENTER_FRAME is dispatched each frame.
    /// </summary>
    public class DisplayObject : MonoBehaviour, IDispatcher
    {
        public float alpha = 1;
        [HideInInspector]
        public bool deleted;
        /// <summary>
        /// A string key and an int key are never equal, so the name and id overloads fill separate
        /// lists.
        /// </summary>
        private readonly Dictionary<object, List<System.Delegate>> listeners = new Dictionary<object, List<System.Delegate>>();

        public float x
        {
            // A local x of 2.4 units reads as 240 px.
            get { return transform.localPosition.x * 100; }
            set { transform.localPosition = new Vector3(value / 100, transform.localPosition.y, transform.localPosition.z); }
        }

        public float y
        {
            // Unity y points up, so a local y of -4 units reads as 400 px down.
            get { return -transform.localPosition.y * 100; }
            set { transform.localPosition = new Vector3(transform.localPosition.x, -value / 100, transform.localPosition.z); }
        }

        public float scaleX
        {
            get { return transform.localScale.x; }
            set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
        }

        /// <summary>
        /// An inactive object gets no Update calls, so hiding it also stops its ENTER_FRAME.
        /// </summary>
        public bool visible { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }

        /// <summary>
        /// Reading mask adds a SpriteMask when there is none.
        /// </summary>
        public SpriteMask mask { get { return GetComponent<SpriteMask>() ?? gameObject.AddComponent<SpriteMask>(); } }

        /// <summary>
        /// Set in Stage.Awake, so it is null until the Stage has woken.
        /// </summary>
        public Stage stage { get { return Stage.instance; } }

        /// <summary>
        /// The nearest page up from this object, itself included.
        /// </summary>
        public PageInterface root
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<PageInterface>() != null) return t.GetComponent<PageInterface>();
                return null;
            }
        }

        public DisplayObjectContainer parent
        {
            get { return transform.parent == null ? null : transform.parent.GetComponent<DisplayObjectContainer>(); }
        }

        protected virtual void Update()
        {
            dispatchEvent(Event.ENTER_FRAME);
        }

        private void Listen(object key, System.Delegate handler)
        {
            if (!listeners.TryGetValue(key, out List<System.Delegate> list)) listeners[key] = list = new List<System.Delegate>();
            // A handler added twice is kept once, and so runs once a dispatch.
            if (!list.Contains(handler)) list.Add(handler);
        }

        private void Unlisten(object key, System.Delegate handler)
        {
            if (listeners.TryGetValue(key, out List<System.Delegate> list)) list.Remove(handler);
        }

        private void Fire(object key, object data)
        {
            if (!listeners.TryGetValue(key, out List<System.Delegate> list)) return;
            // Data that is already an Event passes as it is. Other data, null included, is wrapped
            // in a new Event built from the key's text, the data and this object, so id 3 becomes
            // "3".
            Event e = data as Event ?? new Event(key.ToString(), data, this);
            // The copy lets a handler add or remove listeners, or even dispose the object, without
            // breaking this loop. Such changes apply from the next dispatch.
            foreach (System.Delegate handler in list.ToArray())
            {
                // Plain handlers get no event; any other delegate in the list was added as a
                // DataEventHandlerFunction.
                if (handler is EventHandlerFunction plain) plain();
                else ((DataEventHandlerFunction)handler)(e);
            }
        }

        public void addEventListener(string eventName, EventHandlerFunction handler) { Listen(eventName, handler); }
        public void addEventListener(int eventID, EventHandlerFunction handler) { Listen(eventID, handler); }
        public void addEventListener(string eventName, DataEventHandlerFunction handler) { Listen(eventName, handler); }
        public void addEventListener(int eventID, DataEventHandlerFunction handler) { Listen(eventID, handler); }
        public void removeEventListener(string eventName, EventHandlerFunction handler) { Unlisten(eventName, handler); }
        public void removeEventListener(int eventID, EventHandlerFunction handler) { Unlisten(eventID, handler); }
        public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Unlisten(eventName, handler); }
        public void removeEventListener(int eventID, DataEventHandlerFunction handler) { Unlisten(eventID, handler); }
        public void dispatchEvent(int eventID) { Fire(eventID, null); }
        public void dispatchEvent(int eventID, object data) { Fire(eventID, data); }
        public void dispatchEvent(string eventName) { Fire(eventName, null); }
        public void dispatchEvent(string eventName, object data) { Fire(eventName, data); }
        public void dispatch(int eventID) { Fire(eventID, null); }
        public void dispatch(int eventID, object data) { Fire(eventID, data); }
        public void dispatch(string eventName) { Fire(eventName, null); }
        public void dispatch(string eventName, object data) { Fire(eventName, data); }

        public void clearEvents()
        {
            listeners.Clear();
        }

        public void Dispose()
        {
            // deleted is set first, so an OnDestroy that checks it does not dispose again.
            deleted = true;
            clearEvents();
            Destroy(gameObject);
        }
    }
}
