/*
 * Mirrors the Win32 low-level keyboard hook record field by field, so marshaling depends on this
 * order.
 */
using System;
using System.Windows.Forms;
using static RalreVel.Kiosk.WinUi.Infrastructure.Win32Api;

namespace RalreVel.Kiosk.WinUi.Infrastructure
{
    internal struct KBDLLHOOKSTRUCT
    {
        public Keys key;
        public int scanCode;
        public int flags;
        public int time;
        public IntPtr extra;
    }
}
