using System.Windows.Forms;

namespace RalreVel.Kiosk.WinUi.Infrastructure
{
    /// <summary>
    /// Keyboard handling of the kiosk window. Windows' user32 does not exist under Mono, so the
    /// window catches its own keys (WinUi.ProcessCmdKey) instead of hooking the keyboard.
    /// </summary>
    internal static class Win32Api
    {
        /// <summary>
        /// Opens the admin login.
        /// </summary>
        public const Keys LoginKeys = Keys.Control | Keys.Shift | Keys.F12;
    }
}
