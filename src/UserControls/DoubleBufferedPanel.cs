using System.Drawing;
using System.Windows.Forms;

namespace ClearingGraphAutomaton.UserControls
{
    /// <summary>
    /// A panel that paints double-buffered and hands the mouse wheel to MouseWheelNoScroll
    /// instead of scrolling, so that its owner can zoom with the wheel.
    /// </summary>
    public class DoubleBufferedPanel : Panel
    {
        private Point paintedScrollPosition = new Point();

        public event MouseEventHandler MouseWheelNoScroll;

        public DoubleBufferedPanel()
        {
            this.DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // After a scroll along both axes Mono repaints only the corner where the two
            // uncovered strips meet, so a paint at a new scroll position repaints the whole panel.
            if (this.AutoScrollPosition != this.paintedScrollPosition)
            {
                this.paintedScrollPosition = this.AutoScrollPosition;
                this.Invalidate();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The base class is not called, because it would scroll the panel.
            this.MouseWheelNoScroll?.Invoke(this, e);
        }
    }
}
