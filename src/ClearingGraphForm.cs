/*
 * Provides the main window that loads a picture, lays a grid of rows and columns over it, and
 * builds a graph whose interior nodes are coloured dark (1) or light (0) by sampling the picture
 * under each cell. The graph is ringed by border nodes of colour -1. The panel can be zoomed with
 * the wheel and panned with the hand tool, and the selection tool picks one node or a dragged area
 * as a selection whose text form is shown beside the drawing. Changing the grid size, graph kind
 * or node sampling calls RebuildAll, which drops the selection and hover node before building a
 * new graph, because both belong to the graph being replaced. Positions are kept in zoomed content
 * pixels, meaning scroll-corrected client pixels. The Coordinates object maps between those
 * pixels, grid cells and picture pixels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using ClearingGraphAutomaton.Base;

namespace ClearingGraphAutomaton
{
    public class ClearingGraphForm : Form
    {
        /// <summary>
        /// Number of wheel steps from no zoom to full zoom; zoomCounter runs from 0 to this value.
        /// </summary>
        private readonly int maxZoomCounter = 90;
        private int zoomCounter = 0;
        /// <summary>
        /// Current scale factor, derived from zoomCounter in UpdateZoom; it runs from 1 to maxZoom.
        /// </summary>
        private float zoom = 1.0f;
        private readonly float maxZoom = 5.0f;
        private Coordinates coordinates = new Coordinates();

        /// <summary>
        /// Manhattan distance in pixels below which a press and release count as a click rather
        /// than an area drag.
        /// </summary>
        private readonly int minSelectionSize = 10;

        public ClearingGraphForm()
        {
            InitializeComponent();

            // Setting SelectedIndex from its unset state raises SelectedIndexChanged, so these
            // lines already run RebuildAll and BuildSelection; index 0 means no graph, no node
            // sampling and no context text.
            toolStripComboBoxGraph.SelectedIndex = 0;
            toolStripComboBoxNodes.SelectedIndex = 0;
            toolStripComboBoxSelectionContext.SelectedIndex = 0;
        }

        private Graph graph = null;
        /// <summary>
        /// Node under the mouse while the selection tool hovers without a button; null when there
        /// is none or the node is a border node.
        /// </summary>
        private Graph.Node cursorNode = null;
        private Graph.Selection selection = null;
        /// <summary>
        /// Lightened copy of the loaded picture that is drawn under the grid; it is owned and
        /// disposed by this form.
        /// </summary>
        private Bitmap image = null;
        /// <summary>
        /// Greyscale brightness (0 to 255) of the picture before lightening, indexed [row, column],
        /// so node sampling sees the original tones rather than the faded display copy.
        /// </summary>
        private int[,] imageColors = null;
        /// <summary>
        /// True from a left press until the selection tool's release, while the drag box should be
        /// painted.
        /// </summary>
        private bool activeSelection = false;
        private Rectangle cursorSelectionRectangle = new Rectangle();
        private RectangleF coordinateSelectionRectangle = new RectangleF();
        /// <summary>
        /// Screen position of the cursor at the last left press; both panning and area selection
        /// measure movement from it.
        /// </summary>
        private Point capturedCursor = new Point();
        private Point capturedAutoScrollPosition = new Point();

        /// <summary>
        /// Whole scrollable content area at the current zoom, with its origin at 0,0; hit tests use
        /// it together with zoomed cursor positions.
        /// </summary>
        private Rectangle GetDrawingPanelRectangle()
        {
            return new Rectangle(new Point(0, 0), drawingPanel.AutoScrollMinSize);
        }

        /// <summary>
        /// Converts a screen point to content pixels. AutoScrollPosition is zero or negative when
        /// scrolled, so subtracting it adds the scroll offset: client (50, 20) with scroll (-100,
        /// 0) gives (150, 20).
        /// </summary>
        private Point GetDrawingPanelCursorPosition(Point cursor)
        {
            Point autoScrollPosition = drawingPanel.AutoScrollPosition;
            Point clientCursor = drawingPanel.PointToClient(cursor);
            return new Point(clientCursor.X - autoScrollPosition.X, clientCursor.Y - autoScrollPosition.Y);
        }

        /// <summary>
        /// Recomputes zoom from zoomCounter and resizes the scrollable area to the client size
        /// times zoom. With updateAutoScrollPosition set, it also scrolls so that the content point
        /// under the cursor stays under the cursor.
        /// </summary>
        private void UpdateZoom(bool updateAutoScrollPosition)
        {
            Point autoScrollPosition = drawingPanel.AutoScrollPosition;
            Point cursor = GetDrawingPanelCursorPosition(Cursor.Position);

            float oldZoom = this.zoom;
            // Linear mapping from counter to scale: counter 0 gives 1.0, 45 gives 1 + 4 * 45 / 90
            // = 3.0, and 90 gives 5.0.
            this.zoom = 1.0f + (maxZoom - 1.0f) * zoomCounter / maxZoomCounter;

            int width = (int)(drawingPanel.ClientSize.Width * this.zoom);
            int height = (int)(drawingPanel.ClientSize.Height * this.zoom);

            drawingPanel.AutoScrollMinSize = new Size(width, height);

            if (updateAutoScrollPosition)
            {
                // Where the content point under the cursor moves to at the new scale. For example,
                // going from zoom 1 to 2 moves content x 100 to 200.
                Point newCursor = new Point((int)(cursor.X * this.zoom / oldZoom), (int)(cursor.Y * this.zoom / oldZoom));
                // The setter takes a positive offset while the getter returns a negative one,
                // hence the subtraction of autoScrollPosition. Continuing the example with the old
                // scroll at -50, the new offset is 200 - 100 + 50 = 150, so client x 50 shows
                // content 200 as before.
                drawingPanel.AutoScrollPosition = new Point(newCursor.X - cursor.X - autoScrollPosition.X, newCursor.Y - cursor.Y - autoScrollPosition.Y);
            }
        }

        /// <summary>
        /// Disposes the picture and forgets its brightness table; it does nothing when no picture
        /// is loaded.
        /// </summary>
        private void ClearImage()
        {
            if (image != null)
            {
                image.Dispose();
                image = null;
                imageColors = null;
            }
        }

        /// <summary>
        /// Resets everything tied to the current selection and hover, including the side text,
        /// without repainting; callers invalidate as needed.
        /// </summary>
        private void ClearSelection()
        {
            textBoxSelection.Text = string.Empty;

            cursorNode = null;
            selection = null;
            activeSelection = false;
            coordinateSelectionRectangle = new RectangleF(0, 0, 0, 0);
            cursorSelectionRectangle = new Rectangle(0, 0, 0, 0);
        }

        /// <summary>
        /// Lets the user pick a file, keeps a 32-bit copy of it, records per-pixel brightness and
        /// then fades the displayed pixels towards white. Cancelling the dialog leaves the current
        /// picture in place, while choosing a file always discards it first.
        /// </summary>
        private void LoadImage()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Image Files|*.jpeg;*.jpg;*.gif;*.bmp;*.png|All Files|*.*";
            dialog.Title = "Open Image File";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ClearImage();

                try
                {
                    // A copy of the file's bitmap is 32-bit colour, so it locks for writing as
                    // 24-bit even when the file holds a palette picture, and the file is not
                    // held open.
                    using (Bitmap fileImage = new Bitmap(dialog.FileName))
                    {
                        image = new Bitmap(fileImage);
                    }

                    BitmapData imageData = image.LockBits(new Rectangle(new Point(0, 0), image.Size), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                    IntPtr imageDataPointer = imageData.Scan0;

                    int stride = imageData.Stride;
                    // Each row occupies stride bytes, which is the row width padded to a multiple
                    // of four. A 10-pixel row needs 30 bytes and has a stride of 32, so rows
                    // cannot be addressed as width * 3.
                    int imageBytes = stride * image.Size.Height;

                    byte[] imageBuffer = new byte[imageBytes];

                    Marshal.Copy(imageDataPointer, imageBuffer, 0, imageBytes);

                    imageColors = new int[image.Size.Height, image.Size.Width];
                    for (int i = 0; i < image.Size.Height; i++)
                    {
                        for (int j = 0; j < image.Size.Width; j++)
                        {
                            // Three bytes per pixel in 24-bit layout. Averaging all three makes
                            // the channel order irrelevant to the brightness value.
                            int index = stride * i + 3 * j;
                            imageColors[i, j] = (imageBuffer[index + 0] + imageBuffer[index + 1] + imageBuffer[index + 2]) / 3;

                            // Moves each channel a quarter of the way from white: 0 becomes 255 -
                            // 63 = 192 and 200 becomes 255 - 13 = 242, so the grid and graph stay
                            // readable over the picture.
                            imageBuffer[index + 0] = (byte)(255 - (255 - imageBuffer[index + 0]) / 4);
                            imageBuffer[index + 1] = (byte)(255 - (255 - imageBuffer[index + 1]) / 4);
                            imageBuffer[index + 2] = (byte)(255 - (255 - imageBuffer[index + 2]) / 4);
                        }
                    }

                    // Writes the faded bytes back into the locked bitmap; they only take effect
                    // once UnlockBits is called.
                    Marshal.Copy(imageBuffer, 0, imageDataPointer, imageBytes);

                    image.UnlockBits(imageData);
                }
                catch (Exception exception)
                {
                    // After a failure partway through, the half-loaded image is disposed and
                    // dropped, and the rest of the form treats it as having no image.
                    ClearImage();

                    MessageBox.Show(exception.Message, "Error");
                }
            }
        }

        /// <summary>
        /// Colours a cell by the single picture pixel at its centre: 1 when that pixel's brightness
        /// is below 128, otherwise 0. It also returns 0 when there is no picture, the cell is empty
        /// or the centre falls outside the picture. A cell at X=10, Y=20, 5 wide and 7 high samples
        /// row 23, column 12.
        /// </summary>
        private int GetCenterColor(RectangleF clipRect)
        {
            if (image != null && clipRect.Width > 0 && clipRect.Height > 0)
            {
                int row = (int)(clipRect.Y + clipRect.Height / 2);
                int col = (int)(clipRect.X + clipRect.Width / 2);

                if (row >= 0 && row < image.Size.Height && col >= 0 && col < image.Size.Width)
                {
                    return imageColors[row, col] < 128 ? 1 : 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Colours a cell 1 when more than threshold of a 10 by 10 grid of samples inside it are
        /// dark (brightness below 128). Samples falling outside the picture count as light, and
        /// without a picture the result is 0.
        /// </summary>
        private int GetThresholdColor(RectangleF clipRect, float threshold)
        {
            int darkSamples = 0;
            if (image != null && clipRect.Width > 0 && clipRect.Height > 0)
            {
                int total = 10;

                for (int i = 0; i < total; i++)
                {
                    for (int j = 0; j < total; j++)
                    {
                        // Samples sit at the centres of the ten equal slices, so the first row is
                        // Y + 0.05 * Height and the last is Y + 0.95 * Height.
                        int row = (int)(clipRect.Y + ((i + 0.5f) * clipRect.Height / total));
                        int col = (int)(clipRect.X + ((j + 0.5f) * clipRect.Width / total));

                        if (row >= 0 && row < image.Size.Height && col >= 0 && col < image.Size.Width)
                        {
                            if (imageColors[row, col] < 128)
                            {
                                darkSamples++;
                            }
                        }
                    }
                }
            }

            // With 100 samples, threshold 0.5 needs at least 51 dark ones, 0.3 needs 31 and 0.1
            // needs 11.
            return darkSamples > threshold * 100 ? 1 : 0;
        }

        /// <summary>
        /// Replaces the graph according to the Graph combo: index 0 none, 1 Normal, 2 Diagonal.
        /// When there is a graph and a picture, it then colours interior nodes by the sampling
        /// chosen in the Nodes combo.
        /// </summary>
        private void BuildGraph()
        {
            switch (toolStripComboBoxGraph.SelectedIndex)
            {
                case 0:
                    {
                        this.graph = null;
                    }
                    break;
                case 1:
                    {
                        // Two extra rows and columns form a border ring around the user's grid.
                        // With 10 rows, graph rows run 0 to 11 and only 1 to 10 are interior.
                        this.graph = new Graph(coordinates.Rows + 2, coordinates.Columns + 2, Graph.GraphType.Normal);
                    }
                    break;
                case 2:
                    {
                        this.graph = new Graph(coordinates.Rows + 2, coordinates.Columns + 2, Graph.GraphType.Diagonal);
                    }
                    break;
            }

            if (this.graph != null)
            {
                for (int i = 0; i < coordinates.Rows + 2; i++)
                {
                    // Colour -1 marks border nodes. The hover code in drawingPanel_MouseMove
                    // ignores nodes with this colour.
                    this.graph[i, 0].Color = -1;
                    this.graph[i, coordinates.Columns + 1].Color = -1;
                }

                for (int i = 0; i < coordinates.Columns + 2; i++)
                {
                    this.graph[0, i].Color = -1;
                    this.graph[coordinates.Rows + 1, i].Color = -1;
                }
            }

            // Nodes combo index 0 skips sampling, so interior nodes keep whatever colour the Graph
            // constructor gave them; the same happens when no picture is loaded.
            if (this.graph != null && this.image != null && toolStripComboBoxNodes.SelectedIndex > 0)
            {
                Rectangle clientRect = drawingPanel.ClientRectangle;
                for (int i = 1; i <= coordinates.Rows; i++)
                {
                    for (int j = 1; j <= coordinates.Columns; j++)
                    {
                        // Interior grid cells are numbered from 1, matching the graph indices that
                        // include the border.
                        RectangleF clipRect = coordinates.GetImageClipRectangle(i, j, this.image, clientRect);

                        switch (toolStripComboBoxNodes.SelectedIndex)
                        {
                            case 1:
                                {
                                    this.graph[i, j].Color = GetCenterColor(clipRect);
                                }
                                break;
                            case 2:
                                {
                                    this.graph[i, j].Color = GetThresholdColor(clipRect, 0.5f);
                                }
                                break;
                            case 3:
                                {
                                    this.graph[i, j].Color = GetThresholdColor(clipRect, 0.3f);
                                }
                                break;
                            case 4:
                                {
                                    this.graph[i, j].Color = GetThresholdColor(clipRect, 0.1f);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the side text box from the current selection: the body always, and then a context
        /// part chosen by the Context combo. Index 1 gives the body at the maximum context depth,
        /// index 2 the context string with its last argument false, and index 3 the same with true.
        /// An absent or invalid selection empties the box.
        /// </summary>
        private void BuildSelection()
        {
            if (this.selection != null && this.selection.IsValid)
            {
                StringBuilder builder = new StringBuilder(1024);
                builder.Append("Body: ");
                builder.AppendLine();
                builder.Append(this.selection.GetSelectionBodyString());
                builder.AppendLine();

                if (this.toolStripComboBoxSelectionContext.SelectedIndex > 0)
                {
                    builder.Append("Context: ");
                    builder.AppendLine();
                }

                switch (this.toolStripComboBoxSelectionContext.SelectedIndex)
                {
                    case 1:
                        {
                            builder.Append(this.selection.GetSelectionBodyString(this.selection.MaxContextDepth));
                        }
                        break;
                    case 2:
                        {
                            builder.Append(this.selection.GetSelectionContextString(this.selection.MaxContextDepth, this.selection.MaxContextDistance, false));
                        }
                        break;
                    case 3:
                        {
                            builder.Append(this.selection.GetSelectionContextString(this.selection.MaxContextDepth, this.selection.MaxContextDistance, true));
                        }
                        break;
                }

                textBoxSelection.Text = builder.ToString();
            }
            else
            {
                textBoxSelection.Text = string.Empty;
            }
        }

        /// <summary>
        /// Switches back to the hand tool and rebuilds from scratch. The selection is cleared
        /// before the new graph is built because the old selection and hover node refer to the
        /// graph being replaced.
        /// </summary>
        private void RebuildAll()
        {
            toolStripButtonHand.Checked = true;
            toolStripButtonSelection.Checked = false;

            ClearSelection();
            BuildGraph();
            InvalidateAll();
        }

        private void InvalidateAll()
        {
            drawingPanel.Invalidate();
        }

        /// <summary>
        /// Repaints just the area of one node, as computed by Coordinates for that row and column
        /// in the given content rectangle; a null node is ignored.
        /// </summary>
        private void InvalidateNode(Graph.Node node, Rectangle rect)
        {
            if (node != null)
            {
                InvalidateRectangle(coordinates.GetInvalidateRectangle(node.Row, node.Col, rect));
            }
        }

        /// <summary>
        /// Shifts a rectangle from content pixels to client pixels by adding the (negative) scroll
        /// position, and clamps its origin at zero before invalidating it.
        /// </summary>
        private void InvalidateRectangle(Rectangle invalidateRectangle)
        {
            Rectangle rectangle = new Rectangle(
                Math.Max(0, invalidateRectangle.X + drawingPanel.AutoScrollPosition.X),
                Math.Max(0, invalidateRectangle.Y + drawingPanel.AutoScrollPosition.Y),
                invalidateRectangle.Width,
                invalidateRectangle.Height
                );
            drawingPanel.Invalidate(rectangle);
        }

        /// <summary>
        /// Invalidates four rectangles, one started from each edge of the given box and pushed out
        /// by d. The selection drag calls it before and after moving the box, so both the old and
        /// new outlines are repainted without redrawing the whole panel.
        /// </summary>
        private void InvalidateMargins(Rectangle invalidateRectangle, int d)
        {
            InvalidateRectangle(new Rectangle(
                invalidateRectangle.X - d,
                invalidateRectangle.Y - d,
                invalidateRectangle.X + invalidateRectangle.Width + d,
                invalidateRectangle.Y + d));

            InvalidateRectangle(new Rectangle(
                invalidateRectangle.X - d,
                invalidateRectangle.Y + invalidateRectangle.Height - d,
                invalidateRectangle.X + invalidateRectangle.Width + d,
                invalidateRectangle.Y + invalidateRectangle.Height + d));

            InvalidateRectangle(new Rectangle(
                invalidateRectangle.X - d,
                invalidateRectangle.Y - d,
                invalidateRectangle.X + d,
                invalidateRectangle.Y + invalidateRectangle.Height + d));

            InvalidateRectangle(new Rectangle(
                invalidateRectangle.X + invalidateRectangle.Width - d,
                invalidateRectangle.Y - d,
                invalidateRectangle.X + invalidateRectangle.Width + d,
                invalidateRectangle.Y + invalidateRectangle.Height + d));
        }

        /// <summary>
        /// Manhattan distance, used to tell a click from a drag: moving 4 right and 5 down gives 9,
        /// which is below minSelectionSize and so counts as a click.
        /// </summary>
        private static int Distance(Point p1, Point p2)
        {
            return Math.Abs(p1.X - p2.X) + Math.Abs(p1.Y - p2.Y);
        }

        /* Events */

        private void drawingPanel_Paint(object sender, PaintEventArgs e)
        {
            // Paints in content order: picture, grid, graph and then the drag box on top, so each
            // layer covers the one before it.
            Graphics graphics = e.Graphics;

            Point autoScrollPosition = drawingPanel.AutoScrollPosition;
            Rectangle rect = drawingPanel.ClientRectangle;

            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // Translating by the scroll position before scaling keeps the scroll offset in screen
            // pixels. Reversing the order would multiply the offset by zoom.
            graphics.TranslateTransform(autoScrollPosition.X, autoScrollPosition.Y);
            graphics.ScaleTransform(this.zoom, this.zoom);

            if (this.image != null)
            {
                // Drawing passes the unzoomed client rectangle and lets the scale transform
                // enlarge it, whereas hit tests pass the zoomed content rectangle together with
                // zoomed cursor positions; both describe the same layout.
                coordinates.DrawImage(graphics, this.image, rect);
            }

            coordinates.DrawCoordinates(graphics, rect);

            if (this.graph != null)
            {
                coordinates.DrawGraph(graphics, this.graph, this.cursorNode, this.selection, rect);
            }

            if (this.activeSelection)
            {
                coordinates.DrawSelectionBox(graphics, this.coordinateSelectionRectangle, rect);
            }
        }

        private void drawingPanel_Layout(object sender, LayoutEventArgs e)
        {
            // After a resize, the scrollable size is recomputed at the current zoom, but the
            // scroll position is left unchanged.
            UpdateZoom(false);
            drawingPanel.Invalidate();
        }

        private void drawingPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The press position and scroll offset are captured for every left press, so
                // panning and area selection both measure the drag from here.
                this.capturedCursor = Cursor.Position;
                this.capturedAutoScrollPosition = drawingPanel.AutoScrollPosition;

                if (this.cursorNode != null)
                {
                    // The hover highlight is removed when a drag starts, so it is not drawn over
                    // the selection box.
                    InvalidateNode(this.cursorNode, GetDrawingPanelRectangle());
                    this.cursorNode = null;
                }

                this.activeSelection = true;
                this.cursorSelectionRectangle = new Rectangle(0, 0, 0, 0);
                this.coordinateSelectionRectangle = new RectangleF(0, 0, 0, 0);
            }

            // Focusing the panel lets the later wheel input reach it.
            drawingPanel.Focus();
        }

        /// <summary>
        /// Only the selection tool acts on release. A short move selects the node under the cursor,
        /// or drops the selection when there is none; a longer drag selects the nodes within the
        /// dragged box. The side text is rebuilt afterwards in every case.
        /// </summary>
        private void drawingPanel_MouseUp(object sender, MouseEventArgs e)
        {
            Point cursor = Cursor.Position;

            if (toolStripButtonSelection.Checked && e.Button == MouseButtons.Left)
            {
                this.activeSelection = false;

                Rectangle rect = GetDrawingPanelRectangle();
                Point currentCursor = GetDrawingPanelCursorPosition(cursor);
                Point capturedCursor = GetDrawingPanelCursorPosition(this.capturedCursor);

                if (Distance(currentCursor, capturedCursor) < minSelectionSize)
                {
                    Graph.Node node = coordinates.GetNodeAtCursor(this.graph, currentCursor, rect);
                    if (node != null)
                    {
                        // The depth and distance controls set the new selection's context size;
                        // changing them later goes through ResizeContext.
                        this.selection = new Graph.Selection(this.graph, node.Row, node.Col, (int)toolStripNumericUpDownContextDepth.Value, (int)toolStripNumericUpDownContextDistance.Value);
                        InvalidateAll();
                    }
                    else
                    {
                        if (this.selection != null)
                        {
                            this.selection = null;
                            InvalidateAll();
                        }
                    }
                }
                else
                {
                    // cursorSelectionRectangle was last updated by drawingPanel_MouseMove during
                    // the drag, so it holds the box as drawn.
                    this.selection = coordinates.GetSelectionInArea(this.graph, this.cursorSelectionRectangle, (int)toolStripNumericUpDownContextDepth.Value, (int)toolStripNumericUpDownContextDistance.Value, rect);
                    InvalidateAll();
                }

                BuildSelection();
            }
        }

        /// <summary>
        /// With the hand tool and the left button held, this pans. Otherwise the selection tool
        /// either resizes the drag box (left button held) or tracks the hovered node (no left
        /// button). In both non-panning cases the status bar shows the grid coordinates under the
        /// cursor.
        /// </summary>
        private void drawingPanel_MouseMove(object sender, MouseEventArgs e)
        {
            Point cursor = Cursor.Position;

            if (toolStripButtonHand.Checked && e.Button == MouseButtons.Left)
            {
                int dx = cursor.X - this.capturedCursor.X;
                int dy = cursor.Y - this.capturedCursor.Y;

                // The captured scroll position is negative and the setter wants it positive. From
                // a scroll of (-100, -40), dragging 30 right sets (70, 40), so the content follows
                // the cursor.
                drawingPanel.AutoScrollPosition = new Point(-this.capturedAutoScrollPosition.X - dx, -this.capturedAutoScrollPosition.Y - dy);
            }
            else
            {
                Rectangle rect = GetDrawingPanelRectangle();
                Point currentCursor = GetDrawingPanelCursorPosition(cursor);
                Point capturedCursor = GetDrawingPanelCursorPosition(this.capturedCursor);

                if (toolStripButtonSelection.Checked)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // The box is normalised so that dragging up or left still gives a positive
                        // width and height.
                        int x = Math.Min(currentCursor.X, capturedCursor.X);
                        int y = Math.Min(currentCursor.Y, capturedCursor.Y);
                        int width = Math.Abs(currentCursor.X - capturedCursor.X);
                        int height = Math.Abs(currentCursor.Y - capturedCursor.Y);

                        // The margin scales with zoom, so the outline, which is drawn under the
                        // zoom transform, is still fully covered.
                        InvalidateMargins(this.cursorSelectionRectangle, (int)(4 * this.zoom));
                        this.cursorSelectionRectangle = new Rectangle(x, y, width, height);
                        // coordinateSelectionRectangle is the grid-space form of the box, and it
                        // is the one that painting draws.
                        this.coordinateSelectionRectangle = coordinates.GetCoordinateRectangle(this.cursorSelectionRectangle, rect);
                        InvalidateMargins(this.cursorSelectionRectangle, (int)(4 * this.zoom));
                    }
                    else
                    {
                        Graph.Node node = coordinates.GetNodeAtCursor(this.graph, currentCursor, rect);
                        if (node != null)
                        {
                            // Border nodes are not hover targets.
                            if (node.Color == -1)
                            {
                                node = null;
                            }
                        }
                        // Repainting happens only when the hovered node changes, so moving within
                        // one node causes no redraw.
                        if (this.cursorNode != node)
                        {
                            InvalidateNode(this.cursorNode, rect);
                            this.cursorNode = node;
                            InvalidateNode(this.cursorNode, rect);
                        }
                    }
                }

                PointF coordinate = coordinates.GetCoordinates(currentCursor, rect);
                toolStripStatusCoordinatesLabel.Text = string.Format("Coordinates: {0:F}; {1:F}", coordinate.X, coordinate.Y);
            }
        }

        /// <summary>
        /// The wheel zooms only with the hand tool. One notch is Delta 120, so with three scroll
        /// lines the counter moves by 120 * 3 / 120 = 3 and is clamped to 0 to maxZoomCounter.
        /// </summary>
        private void drawingPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            if (toolStripButtonHand.Checked)
            {
                int increment = e.Delta * SystemInformation.MouseWheelScrollLines / SystemInformation.MouseWheelScrollDelta;
                this.zoomCounter += increment;

                zoomCounter = Math.Max(0, zoomCounter);
                zoomCounter = Math.Min(maxZoomCounter, zoomCounter);

                UpdateZoom(true);
            }
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearImage();
            RebuildAll();
        }

        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadImage();
            RebuildAll();
        }

        private void toolStripNumericUpDownRows_ValueChanged(object sender, EventArgs e)
        {
            // The control allows 2 to 100 rows; changing it rebuilds the whole graph and clears
            // the selection.
            coordinates.Rows = (int)toolStripNumericUpDownRows.Value;
            RebuildAll();
        }

        private void toolStripNumericUpDownColumns_ValueChanged(object sender, EventArgs e)
        {
            coordinates.Columns = (int)toolStripNumericUpDownColumns.Value;
            RebuildAll();
        }

        private void toolStripComboBoxGraph_SelectedIndexChanged(object sender, EventArgs e)
        {
            RebuildAll();
        }

        private void toolStripComboBoxNodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            RebuildAll();
        }

        private void toolStripButtonHand_Click(object sender, EventArgs e)
        {
            toolStripButtonHand.Checked = true;
            toolStripButtonSelection.Checked = false;
        }

        private void toolStripButtonSelection_Click(object sender, EventArgs e)
        {
            toolStripButtonHand.Checked = false;
            toolStripButtonSelection.Checked = true;
        }

        /// <summary>
        /// ResizeContext reports whether the selection changed, and only then is the drawing
        /// repainted; the text is refreshed either way. The distance handler below follows the same
        /// path.
        /// </summary>
        private void toolStripNumericUpDownContextDepth_ValueChanged(object sender, EventArgs e)
        {
            if (this.selection != null)
            {
                if (this.selection.ResizeContext((int)toolStripNumericUpDownContextDepth.Value, (int)toolStripNumericUpDownContextDistance.Value))
                {
                    InvalidateAll();
                }
            }

            BuildSelection();
        }

        private void toolStripNumericUpDownContextDistance_ValueChanged(object sender, EventArgs e)
        {
            if (this.selection != null)
            {
                if (this.selection.ResizeContext((int)toolStripNumericUpDownContextDepth.Value, (int)toolStripNumericUpDownContextDistance.Value))
                {
                    InvalidateAll();
                }
            }

            BuildSelection();
        }

        private void toolStripComboBoxSelectionContext_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildSelection();
        }

        /// <summary>
        /// Clears the selection inside the graph first, then resets the form's selection state and
        /// repaints. The button does nothing without a valid selection.
        /// </summary>
        private void toolStripButtonClear_Click(object sender, EventArgs e)
        {
            if (this.selection != null && this.selection.IsValid)
            {
                this.selection.ClearSelection();
                ClearSelection();
                InvalidateAll();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The picture is released before the designer components are disposed.
            ClearImage();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripMenuItem redoToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem imageToolStripMenuItem;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private StatusStrip statusStrip;
        /// <summary>
        /// The panel's own wheel event MouseWheelNoScroll is wired to zooming, while its paint,
        /// layout and mouse events drive drawing, hit testing and selection.
        /// </summary>
        private ClearingGraphAutomaton.UserControls.DoubleBufferedPanel drawingPanel;
        private ToolStripStatusLabel toolStripStatusCoordinatesLabel;
        private ToolStripContainer toolStripContainer;
        private ToolStrip toolStripGraph;
        private ToolStripLabel toolStripLabelRows;
        private ClearingGraphAutomaton.UserControls.ToolStripNumericUpDown toolStripNumericUpDownRows;
        private ToolStripLabel toolStripLabelColumns;
        private ClearingGraphAutomaton.UserControls.ToolStripNumericUpDown toolStripNumericUpDownColumns;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripLabel toolStripLabelGraph;
        private ToolStripComboBox toolStripComboBoxGraph;
        private ToolStripLabel toolStripLabelNodes;
        private ToolStripComboBox toolStripComboBoxNodes;
        private ToolStrip toolStripSelection;
        private ToolStripLabel toolStripLabelContextDepth;
        /// <summary>
        /// Context depth runs from 1 to 100 and context distance from 0 to 100; both start at their
        /// minimums.
        /// </summary>
        private ClearingGraphAutomaton.UserControls.ToolStripNumericUpDown toolStripNumericUpDownContextDepth;
        private ToolStripLabel toolStripLabelContextDistance;
        private ClearingGraphAutomaton.UserControls.ToolStripNumericUpDown toolStripNumericUpDownContextDistance;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonHand;
        private ToolStripButton toolStripButtonSelection;
        private ToolStripLabel toolStripLabelSelectionContext;
        /// <summary>
        /// Item order must match the indices 0 to 3 that BuildSelection switches on; the Graph and
        /// Nodes combos are likewise matched by index in BuildGraph.
        /// </summary>
        private ToolStripComboBox toolStripComboBoxSelectionContext;
        private SplitContainer splitContainer;
        private GroupBox groupBoxSelection;
        private TextBox textBoxSelection;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonClear;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ClearingGraphForm));
            this.menuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.newToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.undoToolStripMenuItem = new ToolStripMenuItem();
            this.redoToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.imageToolStripMenuItem = new ToolStripMenuItem();
            this.clearToolStripMenuItem = new ToolStripMenuItem();
            this.loadToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.statusStrip = new StatusStrip();
            this.toolStripStatusCoordinatesLabel = new ToolStripStatusLabel();
            this.toolStripContainer = new ToolStripContainer();
            this.splitContainer = new SplitContainer();
            this.drawingPanel = new ClearingGraphAutomaton.UserControls.DoubleBufferedPanel();
            this.groupBoxSelection = new GroupBox();
            this.textBoxSelection = new TextBox();
            this.toolStripGraph = new ToolStrip();
            this.toolStripLabelRows = new ToolStripLabel();
            this.toolStripNumericUpDownRows = new ClearingGraphAutomaton.UserControls.ToolStripNumericUpDown();
            this.toolStripLabelColumns = new ToolStripLabel();
            this.toolStripNumericUpDownColumns = new ClearingGraphAutomaton.UserControls.ToolStripNumericUpDown();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripLabelGraph = new ToolStripLabel();
            this.toolStripComboBoxGraph = new ToolStripComboBox();
            this.toolStripLabelNodes = new ToolStripLabel();
            this.toolStripComboBoxNodes = new ToolStripComboBox();
            this.toolStripSelection = new ToolStrip();
            this.toolStripLabelContextDepth = new ToolStripLabel();
            this.toolStripNumericUpDownContextDepth = new ClearingGraphAutomaton.UserControls.ToolStripNumericUpDown();
            this.toolStripLabelContextDistance = new ToolStripLabel();
            this.toolStripNumericUpDownContextDistance = new ClearingGraphAutomaton.UserControls.ToolStripNumericUpDown();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripButtonHand = new ToolStripButton();
            this.toolStripButtonSelection = new ToolStripButton();
            this.toolStripLabelSelectionContext = new ToolStripLabel();
            this.toolStripComboBoxSelectionContext = new ToolStripComboBox();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonClear = new ToolStripButton();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupBoxSelection.SuspendLayout();
            this.toolStripGraph.SuspendLayout();
            this.toolStripSelection.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.imageToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new Size(784, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new Size(112, 22);
            this.newToolStripMenuItem.Text = "&New";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(112, 22);
            this.openToolStripMenuItem.Text = "&Open...";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new Size(112, 22);
            this.saveToolStripMenuItem.Text = "&Save...";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(112, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripSeparator1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new Size(107, 22);
            this.undoToolStripMenuItem.Text = "&Undo";
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.Size = new Size(107, 22);
            this.redoToolStripMenuItem.Text = "&Redo";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(104, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new Size(107, 22);
            this.cutToolStripMenuItem.Text = "Cu&t";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new Size(107, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new Size(107, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new Size(107, 22);
            this.deleteToolStripMenuItem.Text = "&Delete";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // imageToolStripMenuItem
            // 
            this.imageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.loadToolStripMenuItem});
            this.imageToolStripMenuItem.Name = "imageToolStripMenuItem";
            this.imageToolStripMenuItem.Size = new Size(52, 20);
            this.imageToolStripMenuItem.Text = "&Image";
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new Size(109, 22);
            this.clearToolStripMenuItem.Text = "&Clear";
            this.clearToolStripMenuItem.Click += new EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new Size(109, 22);
            this.loadToolStripMenuItem.Text = "&Load...";
            this.loadToolStripMenuItem.Click += new EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(116, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusCoordinatesLabel});
            this.statusStrip.Location = new Point(0, 540);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(784, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusCoordinatesLabel
            // 
            this.toolStripStatusCoordinatesLabel.Name = "toolStripStatusCoordinatesLabel";
            this.toolStripStatusCoordinatesLabel.Size = new Size(71, 17);
            this.toolStripStatusCoordinatesLabel.Text = "Coordinates";
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.splitContainer);
            this.toolStripContainer.ContentPanel.Size = new Size(784, 439);
            this.toolStripContainer.Dock = DockStyle.Fill;
            this.toolStripContainer.Location = new Point(0, 24);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new Size(784, 516);
            this.toolStripContainer.TabIndex = 3;
            this.toolStripContainer.Text = "toolStripContainer";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripSelection);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripGraph);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.drawingPanel);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.groupBoxSelection);
            this.splitContainer.Size = new Size(784, 439);
            this.splitContainer.SplitterDistance = 500;
            this.splitContainer.TabIndex = 3;
            // 
            // drawingPanel
            // 
            this.drawingPanel.BackColor = System.Drawing.Color.White;
            this.drawingPanel.BorderStyle = BorderStyle.Fixed3D;
            this.drawingPanel.Dock = DockStyle.Fill;
            this.drawingPanel.Location = new Point(0, 0);
            this.drawingPanel.Name = "drawingPanel";
            this.drawingPanel.Size = new Size(500, 439);
            this.drawingPanel.TabIndex = 2;
            this.drawingPanel.MouseWheelNoScroll += new MouseEventHandler(this.drawingPanel_MouseWheel);
            this.drawingPanel.Paint += new PaintEventHandler(this.drawingPanel_Paint);
            this.drawingPanel.Layout += new LayoutEventHandler(this.drawingPanel_Layout);
            this.drawingPanel.MouseDown += new MouseEventHandler(this.drawingPanel_MouseDown);
            this.drawingPanel.MouseMove += new MouseEventHandler(this.drawingPanel_MouseMove);
            this.drawingPanel.MouseUp += new MouseEventHandler(this.drawingPanel_MouseUp);
            // 
            // groupBoxSelection
            // 
            this.groupBoxSelection.Anchor = (AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.groupBoxSelection.Controls.Add(this.textBoxSelection);
            this.groupBoxSelection.Location = new Point(3, 3);
            this.groupBoxSelection.Name = "groupBoxSelection";
            this.groupBoxSelection.Size = new Size(274, 433);
            this.groupBoxSelection.TabIndex = 0;
            this.groupBoxSelection.TabStop = false;
            this.groupBoxSelection.Text = "Selection String Representation";
            // 
            // textBoxSelection
            // 
            this.textBoxSelection.Anchor = (AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.textBoxSelection.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxSelection.Font = new Font("Lucida Sans Unicode", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (238)));
            this.textBoxSelection.Location = new Point(6, 19);
            this.textBoxSelection.Multiline = true;
            this.textBoxSelection.Name = "textBoxSelection";
            this.textBoxSelection.ReadOnly = true;
            this.textBoxSelection.ScrollBars = ScrollBars.Both;
            this.textBoxSelection.Size = new Size(262, 408);
            this.textBoxSelection.TabIndex = 0;
            this.textBoxSelection.WordWrap = false;
            // 
            // toolStripGraph
            // 
            this.toolStripGraph.Dock = DockStyle.None;
            this.toolStripGraph.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabelRows,
            this.toolStripNumericUpDownRows,
            this.toolStripLabelColumns,
            this.toolStripNumericUpDownColumns,
            this.toolStripSeparator2,
            this.toolStripLabelGraph,
            this.toolStripComboBoxGraph,
            this.toolStripLabelNodes,
            this.toolStripComboBoxNodes});
            this.toolStripGraph.Location = new Point(3, 0);
            this.toolStripGraph.Name = "toolStripGraph";
            this.toolStripGraph.Size = new Size(528, 26);
            this.toolStripGraph.TabIndex = 0;
            // 
            // toolStripLabelRows
            // 
            this.toolStripLabelRows.Name = "toolStripLabelRows";
            this.toolStripLabelRows.Size = new Size(38, 23);
            this.toolStripLabelRows.Text = "Rows:";
            // 
            // toolStripNumericUpDownRows
            // 
            this.toolStripNumericUpDownRows.DecimalPlaces = 0;
            this.toolStripNumericUpDownRows.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.toolStripNumericUpDownRows.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.toolStripNumericUpDownRows.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.toolStripNumericUpDownRows.Name = "toolStripNumericUpDownRows";
            this.toolStripNumericUpDownRows.Size = new Size(41, 23);
            this.toolStripNumericUpDownRows.Text = "10";
            this.toolStripNumericUpDownRows.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.toolStripNumericUpDownRows.ValueChanged += new EventHandler(this.toolStripNumericUpDownRows_ValueChanged);
            // 
            // toolStripLabelColumns
            // 
            this.toolStripLabelColumns.Name = "toolStripLabelColumns";
            this.toolStripLabelColumns.Size = new Size(58, 23);
            this.toolStripLabelColumns.Text = "Columns:";
            // 
            // toolStripNumericUpDownColumns
            // 
            this.toolStripNumericUpDownColumns.DecimalPlaces = 0;
            this.toolStripNumericUpDownColumns.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.toolStripNumericUpDownColumns.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.toolStripNumericUpDownColumns.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.toolStripNumericUpDownColumns.Name = "toolStripNumericUpDownColumns";
            this.toolStripNumericUpDownColumns.Size = new Size(41, 23);
            this.toolStripNumericUpDownColumns.Text = "10";
            this.toolStripNumericUpDownColumns.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.toolStripNumericUpDownColumns.ValueChanged += new EventHandler(this.toolStripNumericUpDownColumns_ValueChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 26);
            // 
            // toolStripLabelGraph
            // 
            this.toolStripLabelGraph.Name = "toolStripLabelGraph";
            this.toolStripLabelGraph.Size = new Size(42, 23);
            this.toolStripLabelGraph.Text = "Graph:";
            // 
            // toolStripComboBoxGraph
            // 
            this.toolStripComboBoxGraph.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBoxGraph.FlatStyle = FlatStyle.Flat;
            this.toolStripComboBoxGraph.Items.AddRange(new object[] {
            "None",
            "Normal",
            "Diagonal"});
            this.toolStripComboBoxGraph.Name = "toolStripComboBoxGraph";
            this.toolStripComboBoxGraph.Size = new Size(121, 26);
            this.toolStripComboBoxGraph.SelectedIndexChanged += new EventHandler(this.toolStripComboBoxGraph_SelectedIndexChanged);
            // 
            // toolStripLabelNodes
            // 
            this.toolStripLabelNodes.Name = "toolStripLabelNodes";
            this.toolStripLabelNodes.Size = new Size(44, 23);
            this.toolStripLabelNodes.Text = "Nodes:";
            // 
            // toolStripComboBoxNodes
            // 
            this.toolStripComboBoxNodes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBoxNodes.Items.AddRange(new object[] {
            "None",
            "Center Color",
            "Threshold 50%",
            "Threshold 30%",
            "Threshold 10%"});
            this.toolStripComboBoxNodes.Name = "toolStripComboBoxNodes";
            this.toolStripComboBoxNodes.Size = new Size(121, 26);
            this.toolStripComboBoxNodes.SelectedIndexChanged += new EventHandler(this.toolStripComboBoxNodes_SelectedIndexChanged);
            // 
            // toolStripSelection
            // 
            this.toolStripSelection.Dock = DockStyle.None;
            this.toolStripSelection.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabelContextDepth,
            this.toolStripNumericUpDownContextDepth,
            this.toolStripLabelContextDistance,
            this.toolStripNumericUpDownContextDistance,
            this.toolStripSeparator3,
            this.toolStripButtonHand,
            this.toolStripButtonSelection,
            this.toolStripLabelSelectionContext,
            this.toolStripComboBoxSelectionContext});
            this.toolStripSelection.Location = new Point(3, 26);
            this.toolStripSelection.Name = "toolStripSelection";
            this.toolStripSelection.Size = new Size(417, 26);
            this.toolStripSelection.TabIndex = 1;
            // 
            // toolStripLabelContextDepth
            // 
            this.toolStripLabelContextDepth.Name = "toolStripLabelContextDepth";
            this.toolStripLabelContextDepth.Size = new Size(42, 23);
            this.toolStripLabelContextDepth.Text = "Depth:";
            // 
            // toolStripNumericUpDownContextDepth
            // 
            this.toolStripNumericUpDownContextDepth.DecimalPlaces = 0;
            this.toolStripNumericUpDownContextDepth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.toolStripNumericUpDownContextDepth.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.toolStripNumericUpDownContextDepth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.toolStripNumericUpDownContextDepth.Name = "toolStripNumericUpDownContextDepth";
            this.toolStripNumericUpDownContextDepth.Size = new Size(41, 23);
            this.toolStripNumericUpDownContextDepth.Text = "1";
            this.toolStripNumericUpDownContextDepth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.toolStripNumericUpDownContextDepth.ValueChanged += new EventHandler(this.toolStripNumericUpDownContextDepth_ValueChanged);
            // 
            // toolStripLabelContextDistance
            // 
            this.toolStripLabelContextDistance.Name = "toolStripLabelContextDistance";
            this.toolStripLabelContextDistance.Size = new Size(55, 23);
            this.toolStripLabelContextDistance.Text = "Distance:";
            // 
            // toolStripNumericUpDownContextDistance
            // 
            this.toolStripNumericUpDownContextDistance.DecimalPlaces = 0;
            this.toolStripNumericUpDownContextDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.toolStripNumericUpDownContextDistance.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.toolStripNumericUpDownContextDistance.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.toolStripNumericUpDownContextDistance.Name = "toolStripNumericUpDownContextDistance";
            this.toolStripNumericUpDownContextDistance.Size = new Size(41, 23);
            this.toolStripNumericUpDownContextDistance.Text = "0";
            this.toolStripNumericUpDownContextDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.toolStripNumericUpDownContextDistance.ValueChanged += new EventHandler(this.toolStripNumericUpDownContextDistance_ValueChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 26);
            // 
            // toolStripButtonHand
            // 
            this.toolStripButtonHand.Checked = true;
            this.toolStripButtonHand.CheckState = CheckState.Checked;
            this.toolStripButtonHand.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHand.Image = ((Image) (resources.GetObject("toolStripButtonHand.Image")));
            this.toolStripButtonHand.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonHand.Name = "toolStripButtonHand";
            this.toolStripButtonHand.Size = new Size(23, 23);
            this.toolStripButtonHand.Text = "Hand";
            this.toolStripButtonHand.Click += new EventHandler(this.toolStripButtonHand_Click);
            // 
            // toolStripButtonSelection
            // 
            this.toolStripButtonSelection.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelection.Image = ((Image) (resources.GetObject("toolStripButtonSelection.Image")));
            this.toolStripButtonSelection.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSelection.Name = "toolStripButtonSelection";
            this.toolStripButtonSelection.Size = new Size(23, 23);
            this.toolStripButtonSelection.Text = "Selection";
            this.toolStripButtonSelection.Click += new EventHandler(this.toolStripButtonSelection_Click);
            // 
            // toolStripLabelSelectionContext
            // 
            this.toolStripLabelSelectionContext.Name = "toolStripLabelSelectionContext";
            this.toolStripLabelSelectionContext.Size = new Size(51, 23);
            this.toolStripLabelSelectionContext.Text = "Context:";
            // 
            // toolStripComboBoxSelectionContext
            // 
            this.toolStripComboBoxSelectionContext.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBoxSelectionContext.Items.AddRange(new object[] {
            "Without Context",
            "Simple Contex",
            "Simple Walk",
            "Depth Walk"});
            this.toolStripComboBoxSelectionContext.Name = "toolStripComboBoxSelectionContext";
            this.toolStripComboBoxSelectionContext.Size = new Size(121, 26);
            this.toolStripComboBoxSelectionContext.SelectedIndexChanged += new EventHandler(this.toolStripComboBoxSelectionContext_SelectedIndexChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonClear});
            this.toolStrip1.Location = new Point(3, 52);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(81, 25);
            this.toolStrip1.TabIndex = 2;
            // 
            // toolStripButtonClear
            // 
            this.toolStripButtonClear.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonClear.Image = ((Image) (resources.GetObject("toolStripButtonClear.Image")));
            this.toolStripButtonClear.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonClear.Name = "toolStripButtonClear";
            this.toolStripButtonClear.Size = new Size(38, 22);
            this.toolStripButtonClear.Text = "Clear";
            this.toolStripButtonClear.Click += new EventHandler(this.toolStripButtonClear_Click);
            // 
            // ClearingGraphForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 562);
            this.Controls.Add(this.toolStripContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new Size(400, 300);
            this.Name = "ClearingGraphForm";
            this.Text = "Clearing Graph Automaton";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.groupBoxSelection.ResumeLayout(false);
            this.groupBoxSelection.PerformLayout();
            this.toolStripGraph.ResumeLayout(false);
            this.toolStripGraph.PerformLayout();
            this.toolStripSelection.ResumeLayout(false);
            this.toolStripSelection.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
