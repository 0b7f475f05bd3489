/*
 * Converts between window pixels and a grid-based coordinate space, and draws grid lines, a
 * background image, a graph and a selection box in that space. Every public method rebuilds the
 * layout from the client rectangle it is given. GetCoordinateBorder insets that rectangle by a
 * margin and fits a grid of (Columns+2) by (Rows+2) square cells inside it. GetCoordinateArea
 * drops the outer ring of cells; the centre of what remains is the origin, half its longer side is
 * one unit, and y grows upward. Graph nodes sit in the full border grid, outer ring included, by
 * their row and column, and only Rows and Columns carry over between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ClearingGraphAutomaton.Base
{
    class Coordinates
    {
        /// <summary>
        /// Interior grid size; the border grid is two cells larger in each direction, so the
        /// defaults give a 12 by 12 grid of cells.
        /// </summary>
        int rowCount = 10, colCount = 10;

        /// <summary>
        /// Fraction of the shorter side of the client rectangle left empty on every edge before the
        /// grid is fitted.
        /// </summary>
        readonly float margin = 0.05f;
        readonly Pen coordinatePen = new Pen(Color.Gray, 1);
        readonly Pen axisPen = new Pen(Color.DarkGray, 2);
        readonly Pen nodePen = new Pen(Color.Black, 1);
        readonly Pen selectedNodePen = new Pen(Color.Orange, 4);
        readonly Pen selectedContextPen = new Pen(Color.Green, 4);
        readonly Brush selectedNodeBrush = new SolidBrush(Color.FromArgb(127, Color.Orange));
        readonly Brush selectedContextBrush = new SolidBrush(Color.FromArgb(127, Color.Green));
        readonly Pen selectionPen = new Pen(Color.Black, 2);

        public Coordinates()
        {
            coordinatePen.DashStyle = DashStyle.Dot;
            selectionPen.DashStyle = DashStyle.Dash;
        }

        public int Rows
        {
            get { return rowCount; }
            // Clamped to at least 2, so setting 0 or a negative value gives 2.
            set { rowCount = Math.Max(2, value); }
        }

        public int Columns
        {
            get { return colCount; }
            set { colCount = Math.Max(2, value); }
        }

        /// <summary>
        /// Draws dotted lines on every cell boundary of the border grid, then the two axes, then
        /// the outline of the coordinate area. The loops run to rowCount + 2 and colCount + 2
        /// inclusive, so both outer edges are drawn: 13 lines each way for the defaults.
        /// </summary>
        public void DrawCoordinates(Graphics dc, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            PointF rectCtr = GetRectangleCenter(coordinateArea);

            for (int i = 0; i <= rowCount + 2; i++)
            {
                float yline = coordinateBorder.Y + (coordinateBorder.Height * i / (rowCount + 2));
                dc.DrawLine(coordinatePen, coordinateBorder.X, yline, coordinateBorder.X + coordinateBorder.Width, yline);
            }
            for (int i = 0; i <= colCount + 2; i++)
            {
                float xline = coordinateBorder.X + (coordinateBorder.Width * i / (colCount + 2));
                dc.DrawLine(coordinatePen, xline, coordinateBorder.Y, xline, coordinateBorder.Y + coordinateBorder.Height);
            }
            // The axes cross at the centre of the coordinate area, which is also the centre of the
            // border because the area is inset by one cell on every side.
            dc.DrawLine(axisPen, coordinateBorder.X, rectCtr.Y, coordinateBorder.X + coordinateBorder.Width, rectCtr.Y);
            dc.DrawLine(axisPen, rectCtr.X, coordinateBorder.Y, rectCtr.X, coordinateBorder.Y + coordinateBorder.Height);
            dc.DrawRectangle(axisPen, coordinateArea.X, coordinateArea.Y, coordinateArea.Width, coordinateArea.Height);
        }

        /// <summary>
        /// The image keeps its aspect ratio and is centred in the coordinate area.
        /// GetImageClipRectangle uses the same fit, so the two agree on where image pixels fall.
        /// </summary>
        public void DrawImage(Graphics dc, Image image, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            RectangleF imageArea = AlignInside(image.Size, coordinateArea);
            dc.DrawImage(image, imageArea);
        }

        /// <summary>
        /// Cell geometry comes from this object's Rows and Columns, while the loops run over
        /// graph.Rows and graph.Columns. Edges are drawn in a first full pass so that nodes, drawn
        /// in the second pass, cover the ends of the lines.
        /// </summary>
        public void DrawGraph(Graphics dc, Graph graph, Graph.Node cursor, Graph.Selection selection, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);

            for (int row = 0; row < graph.Rows; row++)
            {
                for (int col = 0; col < graph.Columns; col++)
                {
                    if (graph[row, col] != null)
                    {
                        PointF start = GetNodeCenter(row, col, coordinateBorder);
                        foreach (Graph.Edge edge in graph[row, col].Edges)
                        {
                            Graph.Node end = edge.ToNode;
                            PointF finish = GetNodeCenter(end.Row, end.Col, coordinateBorder);
                            dc.DrawLine(nodePen, start, finish);
                        }
                    }
                }
            }
            // Each node is filled with its colour, then overlaid with a half-transparent selection
            // brush, then outlined.
            for (int row = 0; row < graph.Rows; row++)
            {
                for (int col = 0; col < graph.Columns; col++)
                {
                    if (graph[row, col] != null)
                    {
                        RectangleF nodeRect = GetNodeRectangle(row, col, coordinateBorder);
                        Brush colorBrush = Brushes.Transparent;
                        Brush selectionBrush = Brushes.Transparent;
                        Pen pen = nodePen;
                        // Depth 0 marks a selected node and a positive depth marks a context node.
                        // Any other depth, or no valid selection, keeps the plain black outline
                        // and a transparent overlay.
                        if ((selection != null) && selection.IsValid)
                        {
                            if (selection.NodeDepths[row, col] == 0)
                            {
                                pen = selectedNodePen;
                                selectionBrush = selectedNodeBrush;
                            }
                            else if (selection.NodeDepths[row, col] > 0)
                            {
                                pen = selectedContextPen;
                                selectionBrush = selectedContextBrush;
                            }
                        }
                        // A colour other than -1, 0 or 1 leaves the fill transparent, so only the
                        // outline shows.
                        switch (graph[row, col].Color)
                        {
                            case -1: colorBrush = Brushes.LightPink; break;
                            case 0: colorBrush = Brushes.White; break;
                            case 1: colorBrush = Brushes.Black; break;
                        }
                        // The node under the cursor is drawn as a square, and all others as
                        // circles.
                        if (graph[row, col] == cursor)
                        {
                            dc.FillRectangle(colorBrush, nodeRect);
                            dc.FillRectangle(selectionBrush, nodeRect);
                            dc.DrawRectangle(pen, nodeRect.X, nodeRect.Y, nodeRect.Width, nodeRect.Height);
                        }
                        else
                        {
                            dc.FillEllipse(colorBrush, nodeRect);
                            dc.FillEllipse(selectionBrush, nodeRect);
                            dc.DrawEllipse(pen, nodeRect);
                        }
                    }
                }
            }
        }

        public void DrawSelectionBox(Graphics dc, RectangleF selectionBox, Rectangle rect)
        {
            Rectangle box = GetCursorRectangle(selectionBox, rect);
            dc.DrawRectangle(selectionPen, box);
        }

        /// <summary>
        /// Returns the part of the source image, in image pixels, that lies under cell (row, col).
        /// For example, with a 100-pixel-wide image fitted to an image area 200 pixels wide
        /// starting at x = 50, a cell starting at x = 150 gives x = 100 * 100 / 200 = 50. Cells in
        /// the outer ring lie outside the image area and give negative or oversized values.
        /// </summary>
        public RectangleF GetImageClipRectangle(int row, int col, Image image, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            RectangleF imageArea = AlignInside(image.Size, coordinateArea);
            float width = coordinateBorder.Width / (colCount + 2);
            float height = coordinateBorder.Height / (rowCount + 2);
            float xmin = coordinateBorder.X + col * width;
            float ymin = coordinateBorder.Y + row * height;
            float xmax = xmin + width;
            float ymax = ymin + height;

            float x, y, w, h;
            x = image.Size.Width * (xmin - imageArea.X) / imageArea.Width;
            y = image.Size.Height * (ymin - imageArea.Y) / imageArea.Height;
            w = image.Size.Width * (xmax - xmin) / imageArea.Width;
            h = image.Size.Height * (ymax - ymin) / imageArea.Height;
            return new RectangleF(x, y, w, h);
        }

        /// <summary>
        /// Centre of the cell in the border grid.
        /// </summary>
        PointF GetNodeCenter(int row, int col, RectangleF coordinateBorder)
        {
            float w = coordinateBorder.Width / (colCount + 2);
            float h = coordinateBorder.Height / (rowCount + 2);
            float x = coordinateBorder.X + col * w + w / 2;
            float y = coordinateBorder.Y + row * h + h / 2;
            return new PointF(x, y);
        }

        /// <summary>
        /// The middle half of the cell, inset by a quarter on each side. The same rectangle is used
        /// to draw the node and to hit-test it in GetNodeAtCursor.
        /// </summary>
        RectangleF GetNodeRectangle(int row, int col, RectangleF coordinateBorder)
        {
            float w = coordinateBorder.Width / (colCount + 2);
            float h = coordinateBorder.Height / (rowCount + 2);
            float x = coordinateBorder.X + col * w + w / 4;
            float y = coordinateBorder.Y + row * h + h / 4;
            return new RectangleF(x, y, w / 2, h / 2);
        }

        /// <summary>
        /// Pixel to coordinate, with y flipped. Take a 400 by 300 rectangle: the area is (87.5,
        /// 37.5, 225, 225), its centre is (200, 150) and the unit is 112.5. Pixel (312, 37) then
        /// maps to about (0.996, 1.0).
        /// </summary>
        public PointF GetCoordinates(Point cursorPosition, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            PointF rectCtr = GetRectangleCenter(coordinateArea);
            float unit = GetUnitInPixels(coordinateArea);
            return new PointF((cursorPosition.X - rectCtr.X) / unit, (rectCtr.Y - cursorPosition.Y) / unit);
        }

        /// <summary>
        /// Scales only; no origin shift or y flip, so widths and heights stay positive.
        /// </summary>
        public SizeF GetCoordinateSize(Size cursorSize, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            float unit = GetUnitInPixels(coordinateArea);
            return new SizeF(cursorSize.Width / unit, cursorSize.Height / unit);
        }

        /// <summary>
        /// Y is taken from the top pixel edge, so the result's Y is the coordinate of the top edge
        /// and its height runs downward. GetCursorRectangle reverses this, so a round trip changes
        /// the values only by the int truncation there.
        /// </summary>
        public RectangleF GetCoordinateRectangle(Rectangle cursorRectangle, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            PointF rectCtr = GetRectangleCenter(coordinateArea);
            float unit = GetUnitInPixels(coordinateArea);
            PointF point = new PointF((cursorRectangle.X - rectCtr.X) / unit, (rectCtr.Y - cursorRectangle.Y) / unit);
            SizeF size = new SizeF(cursorRectangle.Width / unit, cursorRectangle.Height / unit);
            return new RectangleF(point, size);
        }

        /// <summary>
        /// The int casts truncate toward zero rather than round, so results can be one pixel off.
        /// </summary>
        public Point GetCursor(PointF coordinateCursor, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            PointF rectCtr = GetRectangleCenter(coordinateArea);
            float unit = GetUnitInPixels(coordinateArea);
            return new Point((int)(unit * coordinateCursor.X + rectCtr.X), (int)(rectCtr.Y - unit * coordinateCursor.Y));
        }

        public Size GetCursorSize(SizeF coordinateSize, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            float unit = GetUnitInPixels(coordinateArea);
            return new Size((int)(unit * coordinateSize.Width), (int)(unit * coordinateSize.Height));
        }

        public Rectangle GetCursorRectangle(RectangleF coordinateRectangle, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            RectangleF coordinateArea = GetCoordinateArea(coordinateBorder);
            PointF rectCtr = GetRectangleCenter(coordinateArea);
            float unit = GetUnitInPixels(coordinateArea);
            Point point = new Point((int)(unit * coordinateRectangle.X + rectCtr.X), (int)(rectCtr.Y - unit * coordinateRectangle.Y));
            Size size = new Size((int)(unit * coordinateRectangle.Width), (int)(unit * coordinateRectangle.Height));
            return new Rectangle(point, size);
        }

        /// <summary>
        /// Returns the node whose drawn shape's bounding square contains the cursor, or null if the
        /// cursor is off the grid, falls between node squares, or lands on an empty cell.
        /// </summary>
        public Graph.Node GetNodeAtCursor(Graph graph, Point cursor, Rectangle rect)
        {
            if (graph == null)
                return null;
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            float width = coordinateBorder.Width / (colCount + 2);
            float height = coordinateBorder.Height / (rowCount + 2);
            if (coordinateBorder.Contains(cursor))
            {
                float xval = cursor.X - coordinateBorder.X;
                float yval = cursor.Y - coordinateBorder.Y;
                // RectangleF.Contains excludes the right and bottom edges, so col stays at most
                // colCount + 1 and row at most rowCount + 1.
                int col = (int)(xval / width);
                int row = (int)(yval / height);
                if (GetNodeRectangle(row, col, coordinateBorder).Contains(cursor))
                {
                    return graph[row, col];
                }
            }
            return null;
        }

        /// <summary>
        /// Pixel bounds of one cell for repainting. The +1 on each size covers the fraction lost
        /// when x, y, width and height are truncated separately.
        /// </summary>
        public Rectangle GetInvalidateRectangle(int row, int col, Rectangle rect)
        {
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            float width = coordinateBorder.Width / (colCount + 2);
            float height = coordinateBorder.Height / (rowCount + 2);
            float x = coordinateBorder.X + col * width;
            float y = coordinateBorder.Y + row * height;
            return new Rectangle((int)x, (int)y, (int)width + 1, (int)height + 1);
        }

        /// <summary>
        /// Picks the range of cells whose centres fall inside the pixel selection area. It returns
        /// null when that range is empty or the graph is null. Otherwise the selection is built
        /// with the given depth and distance limits.
        /// </summary>
        public Graph.Selection GetSelectionInArea(Graph graph, Rectangle selectionArea, int maxDepth, int maxDistance, Rectangle rect)
        {
            if (graph == null)
                return null;
            RectangleF coordinateBorder = GetCoordinateBorder(rect);
            float width = coordinateBorder.Width / (colCount + 2);
            float height = coordinateBorder.Height / (rowCount + 2);
            int minRow, minCol, maxRow, maxCol;
            minRow = minCol = 0;
            maxRow = rowCount + 1;
            maxCol = colCount + 1;
            // Computed only when the top edge is past the centre of row 0; otherwise minRow stays
            // 0. For example, with the border at 0 and cells 10 high, a top edge at 12 gives (12 +
            // 5) / 10 = 1.7, truncated to 1, so row 1 (centre 15) is the first row included.
            if (selectionArea.Y >= coordinateBorder.Y + height / 2)
                minRow = (int)((selectionArea.Y - coordinateBorder.Y + height / 2) / height);
            if (selectionArea.X >= coordinateBorder.X + width / 2)
                minCol = (int)((selectionArea.X - coordinateBorder.X + width / 2) / width);
            // With a bottom edge at 24, maxRow = floor((24 - 5) / 10) = 1, so row 2 (centre 25) is
            // excluded. Flooring rather than truncating makes a bottom edge at 3 give -1, not 0,
            // so row 0 (centre 5) is excluded too.
            if (selectionArea.Y + selectionArea.Height <= coordinateBorder.Y + coordinateBorder.Height - height / 2)
                maxRow = (int)Math.Floor((selectionArea.Y + selectionArea.Height - coordinateBorder.Y - height / 2) / height);
            if (selectionArea.X + selectionArea.Width <= coordinateBorder.X + coordinateBorder.Width - width / 2)
                maxCol = (int)Math.Floor((selectionArea.X + selectionArea.Width - coordinateBorder.X - width / 2) / width);
            // An area that covers no cell centre produces a max below the min and yields null.
            if (minRow <= maxRow && minCol <= maxCol)
            {
                return new Graph.Selection(graph, minRow, minCol, maxRow, maxCol, maxDepth, maxDistance);
            }
            return null;
        }

        /// <summary>
        /// Largest rectangle with the aspect ratio of size, centred in rect. Fitting a 2:1 size
        /// into (0, 0, 100, 100) gives height 50 and offset 25, so the result is (0, 25, 100, 50).
        /// </summary>
        RectangleF AlignInside(SizeF size, RectangleF rect)
        {
            float wh_ratio = size.Width / size.Height;
            float ratio = rect.Width / rect.Height;
            // Nearly equal ratios return rect as it is, so the result has no float drift.
            if (Math.Abs(wh_ratio - ratio) < 0.000001)
                return rect;

            if (wh_ratio < ratio)
            {
                float width = wh_ratio * rect.Height;
                float dif = (rect.Width - width) / 2;
                return new RectangleF(rect.X + dif, rect.Y, width, rect.Height);
            }
            float height = rect.Width / wh_ratio;
            float dif2 = (rect.Height - height) / 2;
            return new RectangleF(rect.X, rect.Y + dif2, rect.Width, height);
        }

        PointF GetRectangleCenter(RectangleF rect)
        {
            return new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        RectangleF GetInnerRectangle(float marginWidth, float marginHeight, RectangleF rect)
        {
            return new RectangleF(rect.X + marginWidth, rect.Y + marginHeight, rect.Width - 2 * marginWidth, rect.Height - 2 * marginHeight);
        }

        /// <summary>
        /// For a 400 by 300 rectangle the margin is 15, giving an inner rectangle of (15, 15, 370,
        /// 270). The 12 by 12 default grid is square, so it is narrowed to width 270 and centred at
        /// x = 65, with cells 22.5 pixels on a side.
        /// </summary>
        RectangleF GetCoordinateBorder(RectangleF rect)
        {
            float mg = Math.Min(rect.Width, rect.Height) * margin;
            RectangleF rectBorder = GetInnerRectangle(mg, mg, rect);
            return AlignInside(new SizeF(colCount + 2, rowCount + 2), rectBorder);
        }

        /// <summary>
        /// Insets by one whole cell on each side, leaving exactly Columns by Rows cells.
        /// </summary>
        RectangleF GetCoordinateArea(RectangleF coordinateBorder)
        {
            float width = coordinateBorder.Width / (colCount + 2);
            float height = coordinateBorder.Height / (rowCount + 2);
            return GetInnerRectangle(width, height, coordinateBorder);
        }

        /// <summary>
        /// Half the longer side, so the longer axis of the coordinate area spans -1 to 1 and the
        /// shorter one spans less.
        /// </summary>
        float GetUnitInPixels(RectangleF coordinateArea)
        {
            return Math.Max(coordinateArea.Width, coordinateArea.Height) / 2;
        }
    }
}
