/*
 * Registers system-wide hot keys against the window hosting an ImgEdit control and raises
 * ShortcutKeyPressed when one fires. After the control loads, a MessageSink subclasses the hosting
 * HwndSource handle and passes WM_HOTKEY messages back here. Each hot key string gets a global
 * atom whose id serves as both the registration id and the _hotKeys key; the id returns in the
 * message and looks the string up again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using CyraNia.WPF.Imaging;
using CyraNia.WPF.Utilities;
using Interop = CyraNia.WPF.ImgEdit.ICWindowInteropHelper;

namespace CyraNia.WPF.ImgEdit.Keyboard
{
    public class ICShortcuts : System.IDisposable
    {

        /// <summary>
        /// Maps atom id to its hot key string; ids are nonzero because a zero atom is rejected.
        /// </summary>
        private Dictionary<Int32, System.String> _hotKeys;

        public ICShortcuts()
        {
            _hotKeys = new Dictionary<int, string>();
        }

        public CyraNia.WPF.Imaging.ImgEdit ContainerControl
        {
            get { return m_ContainerControl; }
            // Hooking waits for Loaded because PresentationSource.FromVisual returns null until
            // the control is presented; each assignment adds one more Loaded handler.
            set 
            {
                m_ContainerControl = value;
                m_ContainerControl.Loaded += new RoutedEventHandler(ContainerControl_Loaded);
            }
        }

        private CyraNia.WPF.Imaging.ImgEdit m_ContainerControl;
        private System.Windows.Interop.HwndSource m_ContainerSource;
        private ICShortcuts.MessageSink messageSink;

        /// <summary>
        /// Builds the hook on first use; can still return null in design mode or before the control
        /// is in a window.
        /// </summary>
        public HwndSource hwndSource
        {
            get
            {
                if (m_ContainerSource == null)
                    AddHook();
                return m_ContainerSource;
            }
        }

        private void ContainerControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            AddHook();
        }

        private void AddHook()
        {
            if (!CyraNia.WPF.Utilities.Helper.IsInDesignMode)
            {
                m_ContainerSource = System.Windows.PresentationSource.FromVisual(this.ContainerControl) as System.Windows.Interop.HwndSource;
                if (m_ContainerSource != null)
                {
                    // The old sink releases its handle first, so two sinks never subclass the
                    // window at once.
                    if (messageSink != null)
                        messageSink.ReleaseHandle();
                    messageSink = new ICShortcuts.MessageSink(this, m_ContainerSource.Handle);
                }
            }
        }

        public event ICShortcuts.ShortcutKeyEventHandler ShortcutKeyPressed;

        /// <summary>
        /// KeyByString first drops any earlier registration of the same string, so adding a key
        /// twice replaces it instead of hitting Dictionary.Add's duplicate-key throw.
        /// </summary>
        private bool AddShortcut(string hotKey)
        {
            KeyByString(hotKey);
            int Id = Interop.GlobalAddAtom("ICHotKey_" + hotKey);
            if (Id == 0)
                throw new Exception("Unable to generate unique AtomId for hot key '" + hotKey + "'");
            if (Interop.HotKeyRegister(hwndSource, Id, hotKey))
            {
                _hotKeys.Add(Id, hotKey);/* Save this ID so we can dispose of it later.*/
                return true;
            }
            return false;
        }
        private void RemoveAllShortcuts()
        {
            foreach (System.Collections.Generic.KeyValuePair<int, string> pair in _hotKeys)
            {
                Interop.HotKeyUnregister(hwndSource, pair.Key);
                Interop.GlobalDeleteAtom(pair.Key);
            }
            _hotKeys.Clear();
        }

        private void KeyByString(string keyMap)
        {
            System.Collections.Generic.KeyValuePair<int, string> hotKey = new System.Collections.Generic.KeyValuePair<int, string>();
            Int32 delKeyId = 0;
            foreach (System.Collections.Generic.KeyValuePair<int, string> pair in _hotKeys)
            {
                hotKey = pair;
                if (hotKey.Value == keyMap)
                {
                    delKeyId = hotKey.Key;
                    Interop.HotKeyUnregister(hwndSource, hotKey.Key);
                    Interop.GlobalDeleteAtom(hotKey.Key);
                    break;
                }
            }
            // Removal waits until after the loop because changing a Dictionary while enumerating
            // it throws.
            if (delKeyId > 0)
                _hotKeys.Remove(delKeyId);
        }

        /// <summary>
        /// WParam carries the registration id, i.e. the atom id; an id missing from _hotKeys throws
        /// KeyNotFoundException.
        /// </summary>
        protected void OnHotKeyPressed(System.Windows.Forms.Message msg)
        {
            if (ShortcutKeyPressed != null)
                ShortcutKeyPressed(this, new ICHotKeyEventArgs() { HotKey = _hotKeys[msg.WParam.ToInt32()] });
        }

        public bool AddHotKey(string hotKey)
        {
            // UpdateLayout runs a layout pass before AddShortcut reads hwndSource, whose getter
            // retries the hook while it is null.
            if (hwndSource == null) ContainerControl.UpdateLayout();
            return AddShortcut(hotKey);
        }
        public void RemoveKey(string strKey)
        {
            KeyByString(strKey);
        }
        public void RemoveAllKeys()
        {
            RemoveAllShortcuts();
        }
        public void Dispose()
        {
            RemoveAllShortcuts();
        }
        //Hot key functionality//
        private sealed class MessageSink : System.Windows.Forms.NativeWindow
        {
            private ICShortcuts hotkeyWindow;
            public MessageSink(ICShortcuts owner, IntPtr handle)
            {
                hotkeyWindow = owner;
                AssignHandle(handle);
            }
            /// <summary>
            /// 0x0312 is WM_HOTKEY; every message still goes on to default handling.
            /// </summary>
            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                if (m.Msg == 0x0312)
                    hotkeyWindow.OnHotKeyPressed(m);
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Bit values match the Win32 hot key modifiers and combine by OR, so Control | Shift is 6.
        /// </summary>
        public enum KeyModifiers : int
        {
            None = 0x0,
            /// <summary>
            /// The Alt key
            /// </summary>
            Alt = 0x1,
            /// <summary>
            /// The Ctrl key
            /// </summary>
            Control = 0x2,
            /// <summary>
            /// Shift key
            /// </summary>
            Shift = 0x4,
            /// <summary>
            /// Windows key
            /// </summary>
            Windows = 0x8
        }

        /// <summary>
        /// A running index, not virtual-key codes: F1 is 1, OemMinus is 62.
        /// </summary>
        public enum ShortKeys : int
        {
            None = 0x0,
            F1 = 1,
            F2 = 2,
            F3 = 3,
            F4 = 4,
            F5 = 5,
            F6 = 6,
            F7 = 7,
            F8 = 8,
            F9 = 9,
            F10 = 10,
            F11 = 11,
            F12 = 12,
            A = 13,
            B = 14,
            C = 15,
            D = 16,
            E = 17,
            F = 18,
            G = 19,
            H = 20,
            I = 21,
            J = 22,
            K = 23,
            L = 24,
            M = 25,
            N = 26,
            O = 27,
            P = 28,
            Q = 29,
            R = 30,
            S = 31,
            T = 32,
            U = 33,
            V = 34,
            W = 35,
            X = 36,
            Y = 37,
            Z = 38,
            _0 = 39,
            _1 = 40,
            _2 = 41,
            _3 = 42,
            _4 = 43,
            _5 = 44,
            _6 = 45,
            _7 = 46,
            _8 = 47,
            _9 = 48,
            Delete = 49,
            Down = 50,
            Home = 51,
            End = 52,
            Ins = 53,
            Left = 54,
            Right = 55,
            Space = 56,
            Tab = 57,
            Up = 58,
            PageUp = 59,
            PageDown = 60,
            Oemplus = 61,
            OemMinus = 62
        }

        public delegate void ShortcutKeyEventHandler(object sender, ICHotKeyEventArgs e);
    }

    /// <summary>
    /// HotKey holds the same string that was passed to AddHotKey.
    /// </summary>
    public class ICHotKeyEventArgs : EventArgs
    {
        private System.String _HotKey;

        public System.String HotKey { get { return _HotKey; } set { _HotKey = value; } }
    }
}
