using System;
using System.Windows.Forms;

namespace Solmetra.Thumbico
{
    internal static class Program
    {
        /// <summary>
        /// MainForm reads the command line itself: a file to show, or the three export arguments.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
