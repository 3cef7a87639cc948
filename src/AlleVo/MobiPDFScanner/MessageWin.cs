/*
 * Hidden message window that turns hardware key presses into callbacks. The constructor registers
 * seven keys as system hotkeys on the window's handle, using each key's virtual-key code as its
 * hotkey id, and the finalizer unregisters them. WndProc matches the WM_HOTKEY id against those
 * codes and invokes the matching handler with itself as sender and null key data. It then passes
 * the message on to the base window procedure.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;

namespace AlleVo.MobiPDFScanner
{
    public class MessageWin : MessageWindow
    {
        #region Constants

        /// <summary>
        /// Standard Windows virtual-key codes: the four arrows, Enter, F1 and F2. Each value
        /// doubles as the hotkey id, which is why WndProc can compare WParam directly with them.
        /// </summary>
        private const int keyDown = 0x28;
        private const int keyUp = 0x26;
        private const int keyLeft = 0x25;
        private const int keyRight = 0x27;
        private const int keyEnter = 0x0d;
        private const int keyMenuLeft = 0x70;
        private const int keyMenuRight = 0x71;

        /// <summary>
        /// Message the registering window receives when a registered hotkey is pressed; its WParam
        /// carries the hotkey id.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;
        

        #endregion

        #region Variables

        /// <summary>
        /// Set by Register and cleared by Unregister, whatever the API calls return.
        /// </summary>
        public bool bKeysRegistered = false; //Set to true when the keys are registered

        #endregion

        

        #region Events
        /// <summary>
        /// These are plain delegate fields rather than events, so any holder can assign or invoke
        /// them. Each one receives null as its KeyEventArgs.
        /// </summary>
        public KeyEventHandler DownKeyPress; //youll need an event for each system key that you have registered
        public KeyEventHandler UpKeyPress;
        public KeyEventHandler RightKeyPress;
        public KeyEventHandler LeftKeyPress;
        public KeyEventHandler EnterKeyPress; 
        public KeyEventHandler MenuLeftKeyPress;
        public KeyEventHandler MenuRightKeyPress;

        #endregion

        #region API Functions

        /// <summary>
        /// coredll.dll is the Windows CE system library that exports the hotkey functions.
        /// </summary>
        [DllImport("coredll.dll")] //Registers the hotKey
        public static extern bool RegisterHotKey
            (
                IntPtr hWnd,
                int id,
                int Modifiers,
                int key);


        [DllImport("coredll.dll")] //Unregisters the hotKey
        public static extern bool UnregisterHotKey
            (IntPtr hWnd,
            int id);

        #endregion

        #region Constructors

        public MessageWin()
            : base()
        {
            // Registration needs the window handle, which exists once the base constructor has
            // run.
            Register();
        }

        #endregion

        #region Destructors

        //Unregisters the hotkey when the class is destroyed
        ~MessageWin()
        {
            // Runs only when the garbage collector finalizes the object, so the hotkeys stay
            // registered until then unless Unregister is called earlier.
            Unregister();
        }

        #endregion

        #region Public Methods

        //Registers the shortcutkey
        public void Register()
        {

            // With no modifier, a key fires only when pressed alone.
            RegisterHotKey(base.Hwnd, keyDown, (int)KeyModifiers.None, keyDown);
            RegisterHotKey(base.Hwnd, keyUp, (int)KeyModifiers.None, keyUp);
            RegisterHotKey(base.Hwnd, keyLeft, (int)KeyModifiers.None, keyLeft);
            RegisterHotKey(base.Hwnd, keyRight, (int)KeyModifiers.None, keyRight);
            RegisterHotKey(base.Hwnd, keyEnter, (int)KeyModifiers.None, keyEnter);
            RegisterHotKey(base.Hwnd, keyMenuLeft, (int)KeyModifiers.None, keyMenuLeft);
            RegisterHotKey(base.Hwnd, keyMenuRight, (int)KeyModifiers.None, keyMenuRight);
            bKeysRegistered = true;
        }

        //Unregisters the shortcutkey
        public void Unregister()
        {
            // Ids must match those passed to RegisterHotKey, which are the key codes themselves.
            UnregisterHotKey(base.Hwnd, keyDown);
            UnregisterHotKey(base.Hwnd, keyUp);
            UnregisterHotKey(base.Hwnd, keyLeft);
            UnregisterHotKey(base.Hwnd, keyRight);
            UnregisterHotKey(base.Hwnd, keyEnter);
            UnregisterHotKey(base.Hwnd, keyMenuLeft);
            UnregisterHotKey(base.Hwnd, keyMenuRight);
            bKeysRegistered = false;
        }

        #endregion

        #region Protected Methods
        // Called automatically when a shortcut key is pressed
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            // Ids are tested one after another rather than with else-if. A match whose handler is
            // null returns at once, so that message never reaches base.WndProc.
            if (m.Msg == WM_HOTKEY)
            {
                if (m.WParam.ToInt32() == keyDown)
                {
                    if (DownKeyPress == null)
                        return;

                    // Handlers get null arguments, so they must not read KeyEventArgs.
                    DownKeyPress(this, null);
                }

                if (m.WParam.ToInt32() == keyUp)
                {
                    if (UpKeyPress == null)
                        return;

                    UpKeyPress(this, null);
                }

                if (m.WParam.ToInt32() == keyLeft)
                {
                    if (LeftKeyPress == null)
                        return;

                    LeftKeyPress(this, null);
                }
               
                if (m.WParam.ToInt32() == keyRight)
                {
                    if (RightKeyPress == null)
                        return;

                    RightKeyPress(this, null);
                }

                if (m.WParam.ToInt32() == keyEnter)
                {
                    if (EnterKeyPress == null)
                        return;

                    EnterKeyPress(this, null);
                }

                if (m.WParam.ToInt32() == keyMenuLeft)
                {
                    if (MenuLeftKeyPress == null)
                        return;

                    MenuLeftKeyPress(this, null);
                }

                if (m.WParam.ToInt32() == keyMenuRight)
                {
                    if (MenuRightKeyPress == null)
                        return;

                    MenuRightKeyPress(this, null);
                }

            }

            //08/03/2007 let the message pass to other windows
            base.WndProc(ref m);
        }
        #endregion

        #region keyModifiers

        //sets the shortcut key to use
        public enum KeyModifiers
        {
            /// <summary>
            /// These are the Windows hotkey modifier flags and can be combined with bitwise OR;
            /// Register passes only None.
            /// </summary>
            Alt = 1,
            Control = 2,
            None = 0,
            Shift = 4,
            Windows = 8
        }

         #endregion

    }
}
