/*
 * Builds a fixed-size dialog whose controls act at once rather than on closing. The full-screen
 * button calls the action passed in, and each check box writes its state to GeneralConfiguration
 * as it changes. Exit and Close only set the dialog's result; the caller decides what that means,
 * and WinUi.RaiseMenu treats Abort as an exit request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalreVel.Kiosk.WinUi.Configurations;

namespace RalreVel.Kiosk.WinUi.Controls
{
    /// <summary>
    /// The admin menu: full screen on/off, start on launch for the print service and the
    /// collector, and exit (closes with DialogResult.Abort).
    /// </summary>
    public class AdminMenu : Form
    {
        public AdminMenu(Action toggleFullscreen)
        {
            Text = "Kiosk admin";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(320, 200);

            var fullscreen = new Button { Text = "Full screen on/off", Location = new Point(12, 12), Width = 296 };
            // This button has no DialogResult, so the dialog stays open and full screen can be
            // toggled repeatedly.
            fullscreen.Click += (sender, e) => toggleFullscreen();

            // The getters write a missing key to the config file, which the setters need.
            var printService = new CheckBox
            {
                Text = "Start the print service on launch",
                Checked = GeneralConfiguration.AutoStartPrintService,
                Location = new Point(12, 52),
                Width = 296
            };
            // Written on every toggle, so leaving with Close or Escape does not undo the change.
            printService.CheckedChanged += (sender, e) => GeneralConfiguration.AutoStartPrintService = printService.Checked;

            var collector = new CheckBox
            {
                Text = "Start the collector on launch",
                Checked = GeneralConfiguration.AutoStartCollectorService,
                Location = new Point(12, 82),
                Width = 296
            };
            collector.CheckedChanged += (sender, e) => GeneralConfiguration.AutoStartCollectorService = collector.Checked;

            // A button with a DialogResult closes the modal dialog and makes ShowDialog return
            // that value.
            var exit = new Button { Text = "Exit", Location = new Point(12, 160), DialogResult = DialogResult.Abort };
            var close = new Button { Text = "Close", Location = new Point(233, 160), DialogResult = DialogResult.Cancel };

            Controls.AddRange(new Control[] { fullscreen, printService, collector, exit, close });
            // Escape acts as a click on Close, so ShowDialog returns Cancel.
            CancelButton = close;
        }
    }
}
