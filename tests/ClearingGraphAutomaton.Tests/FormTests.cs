/*
 * Drives the real main window through xUnit, with a fresh ClearingGraphForm for every test, since
 * xUnit builds a new class instance per test and disposes it afterwards. Controls are found by
 * name across the whole control tree, and tool strip items by name inside their strip. Private
 * form fields such as graph, image and imageColors are read and written by reflection. Each test
 * changes the form through its controls, pumps messages where the change needs the message loop,
 * and then checks the graph or picture state the form keeps. Parallel runs are switched off
 * because every test puts a window on the same display, and the dialog helper picks the last open
 * form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ClearingGraphAutomaton.Base;
using ClearingGraphAutomaton.UserControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClearingGraphAutomaton.Tests
{
    /// <summary>
    /// Runs the real main window, shown on the display (Xvfb under CI).
    /// </summary>
    public class FormTests : IDisposable
    {
        private readonly ClearingGraphForm form = new ClearingGraphForm();

        public FormTests()
        {
            // Showing the form creates its window handles, and DoEvents then handles the queued
            // messages, so a test sees a laid-out window when it first reads sizes.
            this.form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            this.form.Dispose();
        }

        private T Find<T>(string name) where T : class
        {
            // Searches all nested controls; with no match the [0] index throws, and a control of
            // another type comes back as null.
            return this.form.Controls.Find(name, true)[0] as T;
        }

        private T Item<T>(string toolStrip, string name) where T : ToolStripItem
        {
            // Looks the item up by its Name in the strip's Items; a wrong type makes the cast
            // throw rather than return null.
            return (T)this.Find<ToolStrip>(toolStrip).Items[name];
        }

        private object Field(string name)
        {
            // Reads a private instance field of the form; a misspelt name leaves GetField null, so
            // the call fails with a NullReferenceException.
            return typeof(ClearingGraphForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
        }

        private void SetField(string name, object value)
        {
            typeof(ClearingGraphForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this.form, value);
        }

        [Fact]
        public void MainWindowOpensWithNoGraphAndTheHandTool()
        {
            Assert.Equal("Clearing Graph Automaton", this.form.Text);
            // The defaults are no graph type, 10 rows and the hand tool rather than selection, and
            // the graph field stays null until a type is picked.
            Assert.Equal("None", this.Item<ToolStripComboBox>("toolStripGraph", "toolStripComboBoxGraph").SelectedItem);
            Assert.Equal(10m, this.Item<ToolStripNumericUpDown>("toolStripGraph", "toolStripNumericUpDownRows").Value);
            Assert.True(this.Item<ToolStripButton>("toolStripSelection", "toolStripButtonHand").Checked);
            Assert.False(this.Item<ToolStripButton>("toolStripSelection", "toolStripButtonSelection").Checked);
            Assert.Equal(new Size(16, 16), this.Item<ToolStripButton>("toolStripSelection", "toolStripButtonHand").Image.Size);
            Assert.True(this.Find<DoubleBufferedPanel>("drawingPanel").Visible);
            Assert.Null(this.Field("graph"));
        }

        [Fact]
        public void WheelOnTheDrawingPanelZoomsInAndBackToOneTimes()
        {
            DoubleBufferedPanel panel = this.Find<DoubleBufferedPanel>("drawingPanel");
            // OnMouseWheel is protected, so it is called by reflection with a wheel event at (10,
            // 10); 120 is one wheel notch and its sign gives the direction.
            MethodInfo onMouseWheel = typeof(DoubleBufferedPanel).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance);
            Action<int> turnWheel = delta =>
            {
                onMouseWheel.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta) });
                Application.DoEvents();
            };
            // The client size before any zoom is the 1x reference.
            Size unzoomed = panel.ClientSize;

            turnWheel(120);
            turnWheel(120);
            // Two notches up make the scrollable area larger than the visible one in both
            // directions.
            Assert.True(panel.AutoScrollMinSize.Width > unzoomed.Width);
            Assert.True(panel.AutoScrollMinSize.Height > unzoomed.Height);

            // Three notches down are one more than the two up, so the last one checks that zoom
            // stops at 1x: the scroll area then equals the client area, and with no scroll bars
            // the client area is back to its first size.
            turnWheel(-120);
            turnWheel(-120);
            turnWheel(-120);
            Assert.Equal(panel.ClientSize, panel.AutoScrollMinSize);
            Assert.Equal(unzoomed, panel.ClientSize);
        }

        [Fact]
        public void RowsAndColumnsRebuildTheGraphWithItsBorder()
        {
            // Index 2 is the graph type whose inner nodes get eight edges, like the Diagonal
            // neighbourhood in GraphTests.
            this.Item<ToolStripComboBox>("toolStripGraph", "toolStripComboBoxGraph").SelectedIndex = 2;
            this.Item<ToolStripNumericUpDown>("toolStripGraph", "toolStripNumericUpDownRows").Value = 4;
            this.Item<ToolStripNumericUpDown>("toolStripGraph", "toolStripNumericUpDownColumns").Value = 6;

            // Each change rebuilds the graph with one border node on every side, so 4 rows and 6
            // columns become 6 by 8, and the far corner (5, 7) is a border node with colour -1.
            Graph graph = (Graph)this.Field("graph");
            Assert.Equal(6, graph.Rows);
            Assert.Equal(8, graph.Columns);
            Assert.Equal(8, graph[1, 1].Edges.Count);
            Assert.Equal(-1, graph[5, 7].Color);
        }

        [Fact]
        public void ImageLoadFadesAPalettePictureAndShowsAnErrorForAFileWithNone()
        {
            // A GIF is read back as a palette bitmap, which can't be locked for writing as is.
            string path = Path.Combine(Path.GetTempPath(), "ClearingGraphAutomaton.Tests.gif");
            // A 100 x 100 white picture gets a black square over pixels 10 to 39 in both
            // directions.
            using (Bitmap picture = new Bitmap(100, 100))
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Black, 10, 10, 30, 30);
                picture.Save(path, ImageFormat.Gif);
            }
            // A graph type and a Nodes mode are picked so that the loaded picture colours the
            // nodes.
            this.Item<ToolStripComboBox>("toolStripGraph", "toolStripComboBoxGraph").SelectedIndex = 1;
            this.Item<ToolStripComboBox>("toolStripGraph", "toolStripComboBoxNodes").SelectedIndex = 1;

            // The open dialog is answered as a user would: the file's path in the box that has
            // the focus, then the Open button. An error box that follows is closed, so that a
            // failed load fails the test rather than hanging it.
            string closed = null;
            // The timer keeps ticking every 500 ms inside the modal loop that the dialog opened by
            // PerformClick runs.
            Timer answer = new Timer { Interval = 500 };
            answer.Tick += (sender, e) =>
            {
                // The last open form is taken as the dialog or error box, and its controls are
                // walked depth-first with an explicit stack.
                Form top = Application.OpenForms[Application.OpenForms.Count - 1];
                Stack<Control> controls = new Stack<Control>();
                controls.Push(top);
                Button open = null;
                while (controls.Count > 0)
                {
                    Control control = controls.Pop();
                    if (control.Focused)
                    {
                        control.Text = path;
                    }
                    if (control is Button && control.Text == "Open")
                    {
                        open = (Button)control;
                    }
                    foreach (Control child in control.Controls)
                    {
                        controls.Push(child);
                    }
                }
                // With no Open button the top form is an error box unless it is the main window
                // itself; its title is kept for the checks.
                if (open != null)
                {
                    open.PerformClick();
                }
                else if (top != this.form)
                {
                    closed = top.Text;
                    top.Close();
                }
            };
            ToolStripMenuItem load = (ToolStripMenuItem)this.Field("loadToolStripMenuItem");
            answer.Start();
            // PerformClick returns only after the dialog and any message box have closed.
            load.PerformClick();
            // Stopping the timer keeps it from acting on the main window between the two loads.
            answer.Stop();
            File.Delete(path);

            Bitmap image = (Bitmap)this.Field("image");
            Assert.NotNull(image);
            // The black pixel at (20, 20) comes back as grey 192, while its recorded colour stays
            // 0, the dark value.
            Assert.Equal(Color.FromArgb(192, 192, 192), image.GetPixel(20, 20));
            Assert.Equal(0, ((int[,])this.Field("imageColors"))[20, 20]);
            // Node (2, 2) covers pixels 10 to 19, inside the black square, and is coloured 1; node
            // (6, 6) covers 50 to 59 on white and stays 0.
            Assert.Equal(1, ((Graph)this.Field("graph"))[2, 2].Color);
            Assert.Equal(0, ((Graph)this.Field("graph"))[6, 6].Color);
            // No error box appeared during the first load.
            Assert.Null(closed);

            // A file that holds no picture shows the error box and leaves no picture.
            path = Path.Combine(Path.GetTempPath(), "ClearingGraphAutomaton.Tests.png");
            File.WriteAllText(path, "not a picture");
            answer.Start();
            load.PerformClick();
            answer.Dispose();
            File.Delete(path);

            // The failed load ends with a box titled Error, drops the picture and sets node (2, 2)
            // back to 0.
            Assert.Equal("Error", closed);
            Assert.Null(this.Field("image"));
            Assert.Equal(0, ((Graph)this.Field("graph"))[2, 2].Color);
        }

        [Fact]
        public void BuildGraphColoursTheBorderAndTheInnerNodesFromThePicture()
        {
            // A 100 x 100 picture under the 10 x 10 grid gives every node a 10 x 10 pixel cell.
            // The first grid row's cells 1 to 5 hold dark pixels in these columns of the cell
            // (all ten rows, but only rows 4 and 5 in cell 1), the rest of the picture is light.
            int[][] darkColumns = { new[] { 4, 5 }, new[] { 0, 1, 2, 3, 6, 7 }, new[] { 0, 1, 2, 3, 6 }, new[] { 0, 1, 2 }, new[] { 0 } };
            // Pixel colours are indexed [row, column], with 255 for light and 0 for dark.
            int[,] imageColors = new int[100, 100];
            for (int row = 0; row < 100; row++)
            {
                for (int col = 0; col < 100; col++)
                {
                    imageColors[row, col] = 255;
                }
            }
            for (int cell = 0; cell < darkColumns.Length; cell++)
            {
                foreach (int col in darkColumns[cell])
                {
                    // Cell 1 is dark only in rows 4 and 5, so 4 of its 100 pixels are dark. Cells
                    // 2 to 5 are dark over whole columns: 60%, 50%, 30% and 10%.
                    for (int row = (cell == 0 ? 4 : 0); row < (cell == 0 ? 6 : 10); row++)
                    {
                        imageColors[row, 10 * cell + col] = 0;
                    }
                }
            }
            // The bitmap is blank, so the node colours can only come from the injected
            // imageColors; choosing the graph type then builds the graph.
            this.SetField("image", new Bitmap(100, 100));
            this.SetField("imageColors", imageColors);
            this.Item<ToolStripComboBox>("toolStripGraph", "toolStripComboBoxGraph").SelectedIndex = 1;

            // Per Nodes mode (Center Color, Threshold 50%, 30%, 10%), the colours of cells 1 to 5.
            string[] expected = { "10000", "01000", "01100", "01110" };
            ToolStripComboBox nodes = this.Item<ToolStripComboBox>("toolStripGraph", "toolStripComboBoxNodes");
            // Mode 0 gives all zeros. Center Color marks only cell 1, whose middle pixels are
            // dark. A threshold mode marks a cell only when its dark share is above the threshold,
            // so a cell at exactly 50%, 30% or 10% stays 0 under that same threshold.
            for (int mode = 0; mode <= expected.Length; mode++)
            {
                nodes.SelectedIndex = mode;
                Graph graph = (Graph)this.Field("graph");
                // The default 10 rows plus the border give 12.
                Assert.Equal(12, graph.Rows);
                string colors = string.Empty;
                for (int col = 1; col <= 5; col++)
                {
                    colors += graph[1, col].Color;
                }
                Assert.Equal(mode == 0 ? "00000" : expected[mode - 1], colors);
                // In every mode the four border lines stay -1, and node (2, 1), over the light
                // second row of cells, stays 0.
                for (int i = 0; i < 12; i++)
                {
                    Assert.Equal(-1, graph[i, 0].Color);
                    Assert.Equal(-1, graph[i, 11].Color);
                    Assert.Equal(-1, graph[0, i].Color);
                    Assert.Equal(-1, graph[11, i].Color);
                }
                Assert.Equal(0, graph[2, 1].Color);
            }
        }
    }
}
