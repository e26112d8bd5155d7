/*
 * PreConfiguration must run once, before any ChromiumWebBrowser is created, and PostConfiguration
 * at exit, because automatic shutdown is turned off. Both flag properties reopen the executable's
 * config file on every access instead of caching. A read that finds the key missing or empty
 * writes "False" into the file and returns false. A write updates the existing key and saves.
 */
using CefSharp;
using CefSharp.WinForms;
using System.Configuration;
using System.Windows.Forms;

namespace RalreVel.Kiosk.WinUi.Configurations
{
    /// <summary>
    /// Reads and writes the auto-start flags in the executable's config file, and sets up CefSharp
    /// for the whole process. The flags are read from the file itself, so a write is seen at once.
    /// </summary>
    internal class GeneralConfiguration
    {
       
        private const string ConstAutoStartPrintService = "AutoStartPrintService";
        private const string ConstAutoStartCollectorService = "AutoStartCollectorService";

        public static void PreConfiguration()
        {     
            Cef.EnableHighDPISupport();

            // With this false, CefSharp does not shut Cef down when the application exits, so
            // PostConfiguration has to call Cef.Shutdown itself.
            CefSharpSettings.ShutdownOnExit = false;
            CefSharpSettings.LegacyJavascriptBindingEnabled = true;

            CefSettings cefSettings = new CefSettings();

            // Passes a Chromium switch that turns on media stream support for pages.
            cefSettings.CefCommandLineArgs.Add("enable-media-stream", "enable-media-stream");            
            // Pages see the kiosk as a mobile Android browser.
            cefSettings.UserAgent = "Mozilla/5.0 (Linux; Android 7.0; SM-G930V Build/NRD90M) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/59.0.3071.125 Mobile Safari/537.36";

            // Cef.Initialize can succeed only once per process; the true argument runs the
            // dependency check and null means no browser process handler.
            Cef.Initialize(cefSettings, true, null);         
        }

        public static void PostConfiguration()
        {
            Cef.Shutdown();
        }

        public static bool AutoStartPrintService
        {
            get
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                string fetchValue = configFile.AppSettings.Settings[ConstAutoStartPrintService]?.Value;
                // Adding the key here means a later setter call finds an entry to update; Minimal
                // saves only the changed settings.
                if (string.IsNullOrEmpty(fetchValue))
                {
                    configFile.AppSettings.Settings.Add(ConstAutoStartPrintService, false.ToString());
                    configFile.Save(ConfigurationSaveMode.Minimal);

                    return false;
                }

                // Parsing ignores case; text that is not a boolean, such as "yes", gives false and
                // is left in the file unchanged.
                bool.TryParse(fetchValue, out bool isAutoStartValue);
                return isAutoStartValue;
            }

            set
            {                
                var configFile = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                // Expects the key to exist already; the getter adds it on the first read.
                configFile.AppSettings.Settings[ConstAutoStartPrintService].Value = value.ToString();
                configFile.Save(ConfigurationSaveMode.Minimal);
            }
        }

        public static bool AutoStartCollectorService
        {
            get
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                // Same pattern as AutoStartPrintService, under its own key.
                string fetchValue = configFile.AppSettings.Settings[ConstAutoStartCollectorService]?.Value;
                if (string.IsNullOrEmpty(fetchValue))
                {
                    configFile.AppSettings.Settings.Add(ConstAutoStartCollectorService, false.ToString());
                    configFile.Save(ConfigurationSaveMode.Minimal);

                    return false;
                }

                bool.TryParse(fetchValue, out bool isAutoStartValue);
                return isAutoStartValue;
            }

            set
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                configFile.AppSettings.Settings[ConstAutoStartCollectorService].Value = value.ToString();
                configFile.Save(ConfigurationSaveMode.Minimal);
            }
        }
    }
}
