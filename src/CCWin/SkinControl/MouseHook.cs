using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>The mouse button change that a hook event reports (None for a plain move).</summary>
    public enum ButtonStatus
    {
        None,
        LeftDown,
        LeftUp,
        RightDown,
        RightUp
    }

    public class MHookEventArgs : EventArgs
    {
        public MHookEventArgs(ButtonStatus mButton)
        {
            MButton = mButton;
        }

        public ButtonStatus MButton { get; private set; }
    }

    /// <summary>
    /// A global low-level mouse hook (user32 SetWindowsHookEx, WH_MOUSE_LL): it reports every
    /// mouse move and left/right press and release of the system, so the capture window hears
    /// the mouse while it is disabled. Where user32 has no hooks (Mono), SetHook falls back to a
    /// message filter of this application, which reports the same events for its own windows.
    /// </summary>
    public class MouseHook : IMessageFilter
    {
        private const int WH_MOUSE_LL = 14;
        private const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_RBUTTONDOWN = 0x204, WM_RBUTTONUP = 0x205;

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        public delegate void MHookEventHandler(object sender, MHookEventArgs e);

        public event MHookEventHandler MHookEvent;

        private HookProc hookProc;
        private IntPtr hHook = IntPtr.Zero;
        private bool filtering;

        public bool SetHook()
        {
            if (hHook != IntPtr.Zero || filtering)
            {
                return true;
            }
            try
            {
                // The delegate is kept in a field so the collector does not free it while hooked.
                hookProc = new HookProc(OnHook);
                hHook = SetWindowsHookEx(WH_MOUSE_LL, hookProc, GetModuleHandle(Process.GetCurrentProcess().MainModule.ModuleName), 0);
                return hHook != IntPtr.Zero;
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                Application.AddMessageFilter(this);
                filtering = true;
                return true;
            }
        }

        public bool UnLoadHook()
        {
            if (filtering)
            {
                Application.RemoveMessageFilter(this);
                filtering = false;
                return true;
            }
            if (hHook == IntPtr.Zero)
            {
                return false;
            }
            bool ok = UnhookWindowsHookEx(hHook);
            hHook = IntPtr.Zero;
            return ok;
        }

        private IntPtr OnHook(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                Raise(wParam.ToInt32());
            }
            return CallNextHookEx(hHook, nCode, wParam, lParam);
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            Control target = Control.FromHandle(m.HWnd);
            bool wasEnabled = target == null || target.Enabled;
            Raise(m.Msg);
            // A global hook hears a press before any window: a window that the press has just
            // enabled then gets it too. Here the press was already sent to the disabled window's
            // form, so it is handed to the control under the cursor instead.
            if (!wasEnabled && target.Enabled && (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN))
            {
                Control child = target;
                Point p = target.PointToClient(Control.MousePosition);
                for (Control c = child.GetChildAtPoint(p); c != null; c = child.GetChildAtPoint(p))
                {
                    p = c.PointToClient(child.PointToScreen(p));
                    child = c;
                }
                if (child != target)
                {
                    Message press = Message.Create(child.Handle, m.Msg, m.WParam, (IntPtr)((p.Y << 16) | (p.X & 0xFFFF)));
                    typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(child, new object[] { press });
                    return true;
                }
            }
            return false;
        }

        private void Raise(int msg)
        {
            ButtonStatus status;
            switch (msg)
            {
                case WM_MOUSEMOVE: status = ButtonStatus.None; break;
                case WM_LBUTTONDOWN: status = ButtonStatus.LeftDown; break;
                case WM_LBUTTONUP: status = ButtonStatus.LeftUp; break;
                case WM_RBUTTONDOWN: status = ButtonStatus.RightDown; break;
                case WM_RBUTTONUP: status = ButtonStatus.RightUp; break;
                default: return;
            }
            if (MHookEvent != null)
            {
                MHookEvent(this, new MHookEventArgs(status));
            }
        }
    }
}
