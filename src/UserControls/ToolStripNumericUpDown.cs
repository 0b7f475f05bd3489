/*
 * Hosts a NumericUpDown as a tool strip item. Range, step, decimal places and value pass straight
 * through to the hosted control. The control's ValueChanged is raised again with this item as
 * sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClearingGraphAutomaton.UserControls
{
    /// <summary>
    /// A NumericUpDown hosted in a tool strip.
    /// </summary>
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        public event EventHandler ValueChanged;

        public ToolStripNumericUpDown()
            : base(new NumericUpDown())
        {
            // Re-raised with this host, not the inner control, as sender, so handlers see the
            // strip item; with no handler attached nothing is called.
            this.NumericUpDown.ValueChanged += (sender, e) => this.ValueChanged?.Invoke(this, e);
        }

        private NumericUpDown NumericUpDown
        {
            // The cast holds because the base constructor was given a NumericUpDown as its
            // control.
            get { return (NumericUpDown)this.Control; }
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            // The strip keeps the size that the form gives, since Mono's NumericUpDown asks for
            // a width too small to show its number.
            return this.Size;
        }

        public int DecimalPlaces
        {
            get { return this.NumericUpDown.DecimalPlaces; }
            set { this.NumericUpDown.DecimalPlaces = value; }
        }

        public decimal Increment
        {
            get { return this.NumericUpDown.Increment; }
            set { this.NumericUpDown.Increment = value; }
        }

        public decimal Minimum
        {
            get { return this.NumericUpDown.Minimum; }
            set { this.NumericUpDown.Minimum = value; }
        }

        public decimal Maximum
        {
            get { return this.NumericUpDown.Maximum; }
            set { this.NumericUpDown.Maximum = value; }
        }

        /// <summary>
        /// NumericUpDown throws ArgumentOutOfRangeException when the value set lies outside
        /// Minimum..Maximum, so set the range first.
        /// </summary>
        public decimal Value
        {
            get { return this.NumericUpDown.Value; }
            set { this.NumericUpDown.Value = value; }
        }
    }
}
