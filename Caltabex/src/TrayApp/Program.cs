/*
 * Shows the tray icon and runs a message loop with no main form, disposing the icon when the loop
 * ends.
 */
using System;
using System.Windows.Forms;

namespace Caltabex.TrayApp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (ProcessIcon processIcon = new ProcessIcon())
            {
                processIcon.Display();
                // With no form, this loop runs until Application.Exit is called.
                Application.Run();
            }
        }
    }
}
