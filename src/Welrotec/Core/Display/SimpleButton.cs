using Welrotec.Core.Events;

namespace Welrotec.Core.Display
{
    /// <summary>
    /// A button: the engine's touch on its collider gives MOUSE_DOWN and MOUSE_UP while mouseEnabled.
    /// </summary>
    public class SimpleButton : InteractiveObject
    {
        private void OnMouseDown()
        {
            if (mouseEnabled) dispatchEvent(MouseEvent.MOUSE_DOWN);
        }

        private void OnMouseUp()
        {
            if (mouseEnabled) dispatchEvent(MouseEvent.MOUSE_UP);
        }
    }

    public class TweenButton : SimpleButton
    {
    }
}
