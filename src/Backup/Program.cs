/*
 * Entry point: applies visual styles and text rendering defaults, then runs Anasayfa until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Backup;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new Anasayfa());
    }
}
