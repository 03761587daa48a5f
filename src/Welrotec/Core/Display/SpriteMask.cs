using UnityEngine;

namespace Welrotec.Core.Display
{
    /// <summary>
    /// The mask data the renderer uses: a rectangle of size2 px around pivot (a fraction of size2),
    /// showing what lies inside it, or outside when inverted.
    /// </summary>
    public class SpriteMask : MonoBehaviour
    {
        public enum Type
        {
            Rectangle
        }

        public Type type;
        public Vector2 size2;
        public Vector2 pivot;
        public bool inverted;
    }
}
