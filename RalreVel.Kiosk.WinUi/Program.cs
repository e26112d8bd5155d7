/*
 * Startup builds the Autofac container and runs PreConfiguration before any window exists, then
 * runs the kiosk window's message loop. PostConfiguration sits in finally, so it runs both after a
 * normal close and when Run throws.
 */
using System;
using System.Windows.Forms;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.WinUi.Configurations;

namespace RalreVel.Kiosk.WinUi
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            IocContainer.SetAutofacContainer();
            GeneralConfiguration.PreConfiguration();
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new WinUi());
            }
            finally
            {
                GeneralConfiguration.PostConfiguration();
            }
        }
    }
}
