namespace Welrotec.Core.Display
{
    public class DisplayObjectContainer : InteractiveObject
    {
        /// <summary>
        /// Puts child last among this object's children. keepLocal true, for what was just
        /// instantiated, places it by its own x and y from this object's origin; false, for what
        /// the prefab already holds, leaves it where it stands.
        /// </summary>
        public void addChild(DisplayObject child, bool keepLocal = true)
        {
            child.transform.SetParent(transform, !keepLocal);
        }
    }
}
