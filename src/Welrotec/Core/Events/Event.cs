namespace Welrotec.Core.Events
{
    /// <summary>
    /// What a DataEventHandlerFunction receives: the event's type, its data and the dispatcher.
    /// </summary>
    public class Event
    {
        public const string ENTER_FRAME = "enterFrame";

        public string type;
        public object data;
        public object target;

        public Event(string type, object data = null, object target = null)
        {
            this.type = type;
            this.data = data;
            this.target = target;
        }
    }

    public static class MouseEvent
    {
        public const string MOUSE_DOWN = "mouseDown";
        public const string MOUSE_UP = "mouseUp";
    }
}
