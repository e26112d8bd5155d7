using System;
using System.Drawing;
using System.Windows.Forms;
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Connector.Synchronization;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.WinUi.Configurations;
using RalreVel.Kiosk.WinUi.Controls;
using RalreVel.Kiosk.WinUi.Printing;
using static RalreVel.Kiosk.WinUi.Infrastructure.Win32Api;

namespace RalreVel.Kiosk.WinUi
{
    /// <summary>
    /// The kiosk window: the site in a full-screen browser. It starts the print service and the
    /// collector when their config flags say so, and opens the admin login on LoginKeys.
    /// </summary>
    public class WinUi : Form
    {
        private readonly UiConfiguration _ui;
        private PrintService _printService;
        private Synchronizer _synchronizer;
        private bool _exitRequested;

        public WinUi()
        {
            Text = "Kiosk";
            // Without a window manager a form stays where it is placed.
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;
            _ui = new UiConfiguration(this);
            _ui.InitializeChromium(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (GeneralConfiguration.AutoStartPrintService)
            {
                string url;
                using (var scope = IocContainer.Container.BeginLifetimeScope())
                {
                    url = scope.Resolve<ISettingService>().PrintServiceUrl;
                }
                _printService = new PrintService(url, this);
                _printService.Start();
            }

            if (GeneralConfiguration.AutoStartCollectorService)
            {
                _synchronizer = new Synchronizer();
                _synchronizer.Start();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _printService?.Stop();
            _synchronizer?.Stop();
            base.OnFormClosed(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == LoginKeys)
            {
                _ui.Login();
                // Closed here, once the login dialog's loop has ended: closing the window from
                // inside that loop leaves Mono's main loop running.
                if (_exitRequested)
                    Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public void ShowDevTools()
        {
            _ui.ShowDevTools();
        }

        /// <summary>
        /// The admin menu, shown after a successful login; its Exit closes the window when the
        /// login has ended.
        /// </summary>
        public void RaiseMenu()
        {
            using (var menu = new AdminMenu(_ui.Fullscreen))
            {
                _exitRequested = menu.ShowDialog(this) == DialogResult.Abort;
            }
        }
    }
}
