using System.Configuration;

namespace RalreVel.Kiosk.Core.Settings
{
    public static class ConfigManager
    {
        /// <summary>
        /// The folder of the stored images, from appSettings KioskImagePath.
        /// </summary>
        public static string KioskImagePath => ConfigurationManager.AppSettings["KioskImagePath"];
    }
}
