using System;
using System.Windows.Forms;

namespace RSSSettings
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Normal runs end through Environment.Exit in processEndMethod, not by closing the
            // form.
            Application.Run(new MainDialog(args));
        }
    }
}
