/*
 * Declares Win32 calls for dragging a borderless window: calling ReleaseCapture, then sending
 * WM_NCLBUTTONDOWN with HT_CAPTION, makes Windows treat the press as on the title bar.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace Tools
{
    public class ContorlsEvent
    {
        [DllImport("user32.dll")]
        public static extern int SendMessage(System.IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
    }
}
