/*
 * A modal admin-login dialog: the OK button, or Enter, runs Login, which asks the static Check for
 * a refusal message and shows it, or raises LoginSuccess on a match. Check resolves
 * ISettingService from a new Autofac lifetime scope that is disposed before it returns. OK sets no
 * DialogResult, so the form does not close by itself on success.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Services.General;

namespace RalreVel.Kiosk.WinUi.Controls
{
    /// <summary>
    /// Asks for the admin password (setting WinUiPassword) and raises LoginSuccess when it matches.
    /// </summary>
    public class Password : Form
    {
        private readonly TextBox _password;

        public event Action LoginSuccess;

        public Password()
        {
            Text = "Admin login";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(300, 90);

            // UseSystemPasswordChar masks what is typed.
            _password = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 12), Width = 276 };
            var ok = new Button { Text = "OK", Location = new Point(132, 52) };
            var cancel = new Button { Text = "Cancel", Location = new Point(213, 52), DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) => Login();

            Controls.AddRange(new Control[] { _password, ok, cancel });
            // Enter runs OK's Click (Login). Escape acts as Cancel, whose DialogResult.Cancel ends
            // a modal showing.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Null when the password is the setting WinUiPassword; otherwise the reason it is refused.
        /// </summary>
        public static string Check(string password)
        {
            // A null or empty entry is refused before the container is touched.
            if (string.IsNullOrEmpty(password))
                return "Enter the password.";

            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                // string == is an ordinal, case-sensitive comparison; "Secret" does not match
                // "secret".
                return scope.Resolve<ISettingService>().WinUiPassword == password ? null : "Wrong password.";
            }
        }

        private void Login()
        {
            var refusal = Check(_password.Text);
            if (refusal != null)
            {
                MessageBox.Show(this, refusal, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _password.Focus();
                // Selecting the rejected text lets the next keystrokes replace it.
                _password.SelectAll();
                return;
            }
            // With no subscriber nothing happens and the dialog stays open.
            LoginSuccess?.Invoke();
        }
    }
}
