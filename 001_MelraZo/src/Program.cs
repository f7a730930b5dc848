/*
 * Enables visual styles and GDI text rendering before any window exists, then runs MelraZo_App
 * until it closes.
 */
using System;

namespace MelraZo
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new MelraZo_App());
        }
    }
}
