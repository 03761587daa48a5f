using System.Collections;

namespace Welrotec.Core.Utils
{
    /// <summary>
    /// AS3-style array: Add pushes at the end, and [row, col] views its first rows * cols items as
    /// a grid.
    /// </summary>
    public class Array : ArrayList
    {
        private readonly int cols;

        public Array(int rows, int cols, object fill)
        {
            this.cols = cols;
            for (int i = 0; i < rows * cols; i++) Add(fill);
        }

        public object this[int row, int col]
        {
            get { return this[row * cols + col]; }
            set { this[row * cols + col] = value; }
        }
    }
}
