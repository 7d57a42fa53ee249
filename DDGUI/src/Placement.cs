using System.Drawing;
using System.Collections.Generic;

namespace DD.GUI
{
    /// <summary>
    /// Finds a free spot for a new table among the controls already placed on the diagram.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]   
    public class Placement
    {
        private const int VERTICAL_SPACE   = 10;
        private const int HORIZONTAL_SPACE = 10;

        private DiagramContainer                _mainWindow;

        private List<Rectangle> _childRectangles = new List<Rectangle>(); 

        public Placement(DiagramContainer parent)
        {
            _mainWindow = parent;
        }

        /// <summary>
        /// The returned point is the table's top-left, inset by the margins. For a 100x50 table the
        /// search uses a 120x70 box and returns its corner plus (10,10).
        /// </summary>
        public Point GetTableLocation(int tableWidthIn, int tableHeightIn)
        {
            // reserve space around the table
            int tableWidth  = tableWidthIn  + 2 * HORIZONTAL_SPACE;
            int tableHeight = tableHeightIn + 2 * VERTICAL_SPACE;

            // main window rectangle
            Rectangle parRectangle = new Rectangle(_mainWindow.ClientRectangle.Location, _mainWindow.ClientSize);

            // Creates the list of _childRectangles
            this.CreateRegionsList();

            // First, we search in the main window 
            Point freePoint = this.FindLocationInRegion(parRectangle, tableWidth, tableHeight);
            // -1 in either coordinate means no spot was found.
            if (freePoint.X != -1 && freePoint.Y != -1) //There is a place
                return freePoint;

            Rectangle bottomRectangle   = new Rectangle();
            Rectangle rightRectangle    = new Rectangle();

            // Receive rectangles (on the bottom and right most of the main window)
            this.GetCheckRectangles(ref bottomRectangle, ref rightRectangle, tableWidth, tableHeight);

            // analyzing them
            Point bottomPoint   = this.FindLocationInRegion(bottomRectangle, tableWidth, tableHeight);
            Point rightPoint    = this.FindLocationInRegion(rightRectangle, tableWidth, tableHeight);

            if (bottomPoint.X == -1 || bottomPoint.Y == -1)
                return rightPoint;
            if (rightPoint.X == -1 || rightPoint.Y == -1)
                return bottomPoint;

            // Определим оптимальный способ расположения окна
            int tableBottom = rightPoint.X + tableWidth - parRectangle.Width;
            int tableRight  = bottomPoint.Y + tableHeight - parRectangle.Height;

            return (tableBottom < tableRight)
                ? rightPoint
                : bottomPoint;
        }

        /// <summary>
        /// Scans row by row from the region's top-left. When the box hits a control, x jumps to
        /// that control's right edge; when a row is exhausted, y drops to the lowest-lying bottom
        /// edge in the band.
        /// </summary>
        private Point FindLocationInRegion(Rectangle parentRectangle, int tableWidth, int tableHeight)
        {
            int x = parentRectangle.X;
            int y = parentRectangle.Y;
            while (y <= parentRectangle.Bottom - tableHeight)
            {
                int minimalBottom = -1;
                Rectangle checkRectangle = new Rectangle(x, y, parentRectangle.Width, tableHeight);

                while (x <= parentRectangle.Right - tableWidth)
                {
                    bool flag = false;
                    Rectangle comparasionRect = new Rectangle(x, y, tableWidth, tableHeight);
                    foreach (Rectangle rect in _childRectangles)
                    {
                        if (comparasionRect.IntersectsWith(rect))
                        {
                            // There is a coincidence,
                            flag = true;
                            // find our new x 
                            x = rect.Right;
                            break; //straight to the termination of the cycle
                        }
                    }
                    if (!flag) //No coincidence
                        // Return the coordinates in the middle of the "free band "
                        return new Point(x + HORIZONTAL_SPACE , y + VERTICAL_SPACE);

                    // the lowest bottom of the rectangles in this band, essentially "go down"
                    minimalBottom = GetMinBottomInRegion(checkRectangle);
                }

                // if there is a coincidence, we go below along the 'x'
                x = parentRectangle.X;
                //Shifts down on the margin, established in the previous cycle
                if (minimalBottom != -1) 
                    y = minimalBottom;
                else 
                    y += tableHeight;
            }
            //There is no place
            return new Point(-1, -1);
        }

        /// <summary>
        /// Returns -1 when no control touches the band.
        /// </summary>
        private int GetMinBottomInRegion(Rectangle checkRectangle)
        {
            int minBottom = -1;
            foreach (Rectangle r in _childRectangles)
                if (r.IntersectsWith(checkRectangle))// Находим наиболее вероятный минимум
                    if (minBottom == -1 || minBottom > r.Bottom)
                        minBottom = r.Bottom;

            return minBottom;
        }

        /// <summary>
        /// Builds a strip below and a strip to the right of the controls, each one table larger
        /// than the span of those controls, for searching outside the window.
        /// </summary>
        private void GetCheckRectangles(ref Rectangle bottomRectangle, ref Rectangle rightRectangle, int tableWidth, int tableHeight)
        {
            // extreme coordinates
            int minY = -1, maxY = -1, minX = -1, maxX = -1;
            foreach (Rectangle r in _childRectangles)
            {
                // minY and minX track the smallest bottom and right edges, not the top and left.
                if (minY == -1 || minY > r.Bottom)
                    minY = r.Bottom;
                if (minX == -1 || minX > r.Right)
                    minX = r.Right;
                if (maxY < r.Bottom)
                    maxY = r.Bottom;
                if (maxX < r.Right)
                    maxX = r.Right;
            }

            // determine the area of the 'right' and 'bottom'
            bottomRectangle.Location    = new Point(0, minY);
            bottomRectangle.Size        = new Size(_mainWindow.ClientSize.Width, 
                                                    maxY - minY + tableHeight);
            rightRectangle.Location     = new Point(minX, 0);
            rightRectangle.Size         = new Size(maxX - minX + tableWidth, 
                                                    _mainWindow.ClientSize.Height);

        }

        private void CreateRegionsList()
        {
            // Clearing the list
            _childRectangles.Clear();

            // Rebuilt on every call so it reflects controls that were moved or removed in the
            // meantime.
            foreach (System.Windows.Forms.Control control in _mainWindow.Controls)
                _childRectangles.Add(new Rectangle(control.Location, control.Size));
        }
    }
}
