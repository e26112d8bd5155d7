using System.Windows.Forms;

namespace RalreVel.Kiosk.WinUi.Helpers
{
    /// <summary>
    /// The window's "Show DevTools" menu entry. There is no user32 system menu under Mono, so the
    /// entry goes on the form's own context menu.
    /// </summary>
    public static class ChromeDevToolsSystemMenu
    {
        public static void CreateSysMenu(Form form)
        {
            var menu = form.ContextMenuStrip ?? new ContextMenuStrip();
            menu.Items.Add("Show DevTools", null, (sender, e) => (form as WinUi)?.ShowDevTools());
            form.ContextMenuStrip = menu;
        }
    }
}
