/*
 * Starts the program: it sets the culture for the current and later threads, enables visual
 * styles, creates the shared Core in the static field core, then runs MainForm until it closes.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    internal static class Program
    {
        public static Core core;

        [STAThread]
        private static void Main()
        {
            // The program reads and writes amounts and dates the German way.
            CultureInfo.DefaultThreadCurrentCulture = Common.Constants.DefaultCultureInfo;
            Thread.CurrentThread.CurrentCulture = Common.Constants.DefaultCultureInfo;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            core = new Core();
            Application.Run(new MainForm());
        }
    }
}
