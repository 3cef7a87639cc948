// Stand-in for the phone's message window (Microsoft.WindowsCE.Forms). There is no OS message
// queue here: MessageWindow.SendMessage hands a message to the window whose Hwnd it names, which
// is how a run delivers what the OS would post.
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            Message m = new Message();
            m.HWnd = hWnd;
            m.Msg = msg;
            m.WParam = wparam;
            m.LParam = lparam;
            return m;
        }
    }

    public class MessageWindow
    {
        private static readonly Dictionary<IntPtr, WeakReference> windows = new Dictionary<IntPtr, WeakReference>();
        private readonly IntPtr hwnd;

        public MessageWindow()
        {
            lock (windows)
            {
                hwnd = new IntPtr(0x1000 + windows.Count);
                windows[hwnd] = new WeakReference(this);
            }
        }

        public IntPtr Hwnd
        {
            get { return hwnd; }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        public static void SendMessage(ref Message m)
        {
            WeakReference window;
            lock (windows)
            {
                windows.TryGetValue(m.HWnd, out window);
            }
            MessageWindow target = window == null ? null : (MessageWindow)window.Target;
            if (target != null) target.WndProc(ref m);
        }
    }
}
