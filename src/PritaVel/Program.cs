/*
 * Entry point: turns on visual styles and GDI text rendering by default, then runs Form1 as the
 * main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace PritaVel
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
