// Stand-in for the CefSharp.WinForms library (not served here; it needs Windows): only the members this project calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    /// <summary>
    /// A plain control in place of the browser: it shows the address it was given.
    /// </summary>
    public class ChromiumWebBrowser : Control
    {
        private readonly Label _addressLabel;

        public string Address { get; }
        public bool IsBrowserInitialized { get; private set; }
        public event EventHandler IsBrowserInitializedChanged;

        public ChromiumWebBrowser(string address)
        {
            if (!Cef.IsInitialized)
                throw new InvalidOperationException("Cef.Initialize must be called before a browser is created.");
            Address = address;
            _addressLabel = new Label
            {
                Dock = DockStyle.Fill,
                Text = address,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 16f)
            };
            Controls.Add(_addressLabel);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            IsBrowserInitialized = true;
            IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
