/*
 * Starts the Windows Forms message loop on a single-threaded apartment thread, with visual styles
 * on and GDI+ compatible text rendering off, and runs main_parent until it closes.
 */
using System;
using System.Windows.Forms;

namespace QUALABEX
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new main_parent());
        }
    }
}
