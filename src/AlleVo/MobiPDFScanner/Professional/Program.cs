/*
 * Starts the application by running the Main form's message loop.
 */
using System;
using System.Windows.Forms;

namespace AlleVo.MobiPDFScanner.Professional
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
