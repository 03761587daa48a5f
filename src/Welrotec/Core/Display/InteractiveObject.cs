using UnityEngine;
using Welrotec.Core.Events;

namespace Welrotec.Core.Display
{
    /// <summary>
    /// Takes touches: MOUSE_DOWN and MOUSE_UP for a touch inside InteractiveRect, which is in Unity
    /// units from the object's origin, x right and y down.
    /// </summary>
    public class InteractiveObject : DisplayObject
    {
        public bool mouseEnabled = true;
        public Rect InteractiveRect;

        /// <summary>
        /// The touch's stage position in flash px.
        /// </summary>
        public float worldMouseX { get { return Input.mousePosition.x / ScreenAdaptation.scale; } }
        public float worldMouseY { get { return (Screen.height - Input.mousePosition.y) / ScreenAdaptation.scale; } }

        protected override void Update()
        {
            bool down = Input.GetMouseButtonDown(0);
            if (mouseEnabled && (down || Input.GetMouseButtonUp(0)))
            {
                Vector3 origin = transform.position;
                if (InteractiveRect.Contains(new Vector2(worldMouseX / 100 - origin.x, worldMouseY / 100 + origin.y)))
                    dispatchEvent(down ? MouseEvent.MOUSE_DOWN : MouseEvent.MOUSE_UP);
            }
            base.Update();
        }
    }
}
