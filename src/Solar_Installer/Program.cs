/*
 * Runs the main form unless its constructor already set DialogResult to Cancel, in which case the
 * program ends.
 */
using System;
using System.Windows.Forms;

namespace Solar_Installer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            MainApp mainApp = new MainApp();
            if (mainApp.DialogResult != DialogResult.Cancel)
                Application.Run(mainApp);
        }
    }
}
