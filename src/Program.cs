/*
 * Runs the clearing graph main window in a single-threaded Windows Forms message loop.
 */
using System;
using System.Windows.Forms;

namespace ClearingGraphAutomaton
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ClearingGraphForm());
        }
    }
}
