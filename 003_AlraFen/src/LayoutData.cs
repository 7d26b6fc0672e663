/*
 * Holds a grid layout result: visible child count, cell size, rows and columns, all set through
 * the constructor.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlraFen
{
    internal struct LayoutData
    {
        public int VisibleChildCount { get; private set; }
        public Size CellSize { get; private set; }
        public int Rows { get; private set; }
        public int Columns { get;  private set; }

        public LayoutData(int visibleChildCount, Size cellSize, int rows, int columns)
        {
            // Zeroes every field first, as C# requires before a struct constructor calls property
            // setters.
            this = default(LayoutData);
            VisibleChildCount = visibleChildCount;
            CellSize = cellSize;
            Rows = rows;
            Columns = columns;
        }
    }
}
