/*
 * Drives the main WinUi form. The constructor switches it to fullscreen and reads the kiosk
 * address from ISettingService in a short-lived Autofac scope. InitializeChromium then opens a
 * browser at that address and docks it to fill the given container. Login shows a modal password
 * dialog and raises the form's menu on success.
 */
using System;
using System.Windows.Forms;
using RalreVel.Kiosk.WinUi.Controls;
using RalreVel.Kiosk.WinUi.Helpers;
using Autofac;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Connector.Infrastructure;
using CefSharp.WinForms;

namespace RalreVel.Kiosk.WinUi.Configurations
{
    public class UiConfiguration
    {       
        private readonly WinUi _main;
        private ChromiumWebBrowser _browser;

        private bool _isFullscreen;
        private readonly string _address;

        public UiConfiguration(WinUi form)
        {
            _main = form;
            Fullscreen();

            // The scope is disposed once the address is read; only the string is kept.
            using (var lifetimeScope = IocContainer.Container.BeginLifetimeScope())
            {
                var settingService = lifetimeScope.Resolve<ISettingService>();
                _address = settingService.KioskAddress;
            }
        }
        
        public void InitializeChromium(Control container)
        {
            ChromeDevToolsSystemMenu.CreateSysMenu(_main);

            _browser = new ChromiumWebBrowser(_address);
            _browser.IsBrowserInitializedChanged += Browser_IsBrowserInitializedChanged;
            
            container.Controls.Add(_browser);            
            _browser.Dock = DockStyle.Fill;
        }

        private void Browser_IsBrowserInitializedChanged(object sender, EventArgs e)
        {
        }

        public void Fullscreen()
        {
            // The flag starts false, so the call from the constructor turns fullscreen on and each
            // later call flips it.
            _isFullscreen = !_isFullscreen;
            Fullscreen(_isFullscreen);
        }

        private void Fullscreen(bool fullscreen)
        {
            if (fullscreen)
            {
                // The form is restored first so that the borderless bounds below take effect
                // instead of the maximized size.
                _main.WindowState = FormWindowState.Normal;
                _main.FormBorderStyle = FormBorderStyle.None;
                // Covers the primary screen only.
                _main.Bounds = Screen.PrimaryScreen.Bounds;
            }
            else
            {
                _main.WindowState = FormWindowState.Maximized;
                _main.FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        public void ShowDevTools()
        {
        }
        
        public void Login()
        {
            var passwordForm = new Password();
                               
            passwordForm.LoginSuccess += () =>
            {
                passwordForm.Close();
                _main.RaiseMenu();
            };

            // ShowDialog blocks until the success handler or the user closes the dialog. A modally
            // shown form is not disposed on Close, hence the explicit Dispose.
            passwordForm.ShowDialog();
            passwordForm.Dispose();
        }
    }
}
