using System;
using System.Windows.Forms;

namespace Window_Organiser {
    internal static class Program {
        /// <summary>
        /// Starts the tray form with the command line arguments.
        /// </summary>
        [STAThread]
        private static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args));
        }
    }
}
