/*
 * Sends hotkey messages straight to a MessageWin's window and counts which of its key handlers
 * each one reaches. A key code whose handler is unset must reach none of the others, and handlers
 * assigned after earlier messages still take effect.
 */
using System;
using AlleVo.MobiPDFScanner;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace MobiPDFScanner.Tests
{
    public class MessageWinTests
    {
        private static void Hotkey(MessageWin win, int key)
        {
            // The key code travels in WParam; SendMessage delivers synchronously, so the counters
            // can be checked right after the call.
            Message m = Message.Create(win.Hwnd, 0x0312, (IntPtr)key, IntPtr.Zero);
            MessageWindow.SendMessage(ref m);
        }

        [Fact]
        public void AHotkeyCallsTheHandlerOfItsKeyOnlyAndAKeyWithoutHandlerCallsNothing()
        {
            MessageWin win = new MessageWin();
            int down = 0, others = 0;
            win.DownKeyPress = (sender, e) => down++;
            win.LeftKeyPress = win.RightKeyPress = win.EnterKeyPress = (sender, e) => others++;

            Hotkey(win, 0x28);
            Assert.Equal(1, down);
            Assert.Equal(0, others);

            // This key has no handler assigned, and none of the assigned handlers may run in its
            // place.
            Hotkey(win, 0x26);
            Assert.Equal(1, down);
            Assert.Equal(0, others);

            int menuLeft = 0, menuRight = 0;
            win.MenuLeftKeyPress = (sender, e) => menuLeft++;
            win.MenuRightKeyPress = (sender, e) => menuRight++;
            // One message with the first code reaches MenuLeftKeyPress once, and the second code
            // sent twice reaches MenuRightKeyPress twice.
            Hotkey(win, 0x70);
            Hotkey(win, 0x71);
            Hotkey(win, 0x71);
            Assert.Equal(1, menuLeft);
            Assert.Equal(2, menuRight);
            win.Unregister();
        }
    }
}
