/*
 * Holds Win32 ListView and window message numbers, and a SendMessage import that sends them to a
 * native window handle.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Autodesk.Gis.Map.DataConnect.Tools
{
    /// <summary>
    /// Win32 api structure and constants
    /// </summary>
    struct Win32
    {
        // messages
        public static int LVM_FIRST = 0x1000;
        /// <summary>
        /// LVM_FIRST is 0x1000, so LVM_SCROLL is 0x1014 and LVM_GETCOLUMNORDERARRAY is 0x103B.
        /// </summary>
        public static int LVM_SCROLL = LVM_FIRST + 20;
        public static int LVM_GETCOLUMNORDERARRAY = (LVM_FIRST + 59);

        public static int WM_PAINT = 0x0f;
        public static int WM_HSCROLL = 0x0114;
        public static int WM_VSCROLL = 0x0115;

        [DllImport("User32.dll")]
        public static extern int SendMessage(int hWnd, int msg, int wPar, int lPar);
    }
}
