/*
 * Wraps TWAIN control operations around one shared Twain object and the Win32 window calls that
 * support them. Each class keeps a reference to that object and calls twain_32 using the message
 * pump's origin and destination identities. twParent moves TwState between 2 and 3,
 * twUserInterface between 4 and 5, and twPendingXfers from 6 to 5 or 6. Most of these results pass
 * through twStatus.RcCc, which logs the outcome, reads the source's condition code on failure, and
 * then sets the new state or the Failed flag. user32 declares the Win32 imports and helpers for
 * reading dialog controls and for raising a window to topmost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyraNia.ScanEngine.Enumerations;
using CyraNia.ScanEngine.DataStructures;
using CyraNia.ScanEngine.DllImports;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Message = CyraNia.ScanEngine.Enumerations.Message;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// Opens and closes the data source manager, moving the shared TwState between 2 and 3.
    /// </summary>
    public class twParent
    {
        /// <summary>
        /// The shared Twain supplies TwState, MsgPump and OperationTriplets to every method here;
        /// the constructor sets it once.
        /// </summary>
        private Twain me = null;

        /// <summary>
        /// Only the reference is stored, so reassigning the caller's variable later does not affect
        /// this instance.
        /// </summary>
        public twParent(ref Twain Parent)
        {
            me = Parent;
        }

        public bool CloseDsm()
        {
            MyTrace.WriteLine("twParent.CloseDsm", "twParent", TraceLevelEnum.Information);
            // The manager is closed only from state 3. State 2 counts as already closed and
            // returns true. Any other state returns false with no native call, so a source that is
            // open or enabled must first be brought down to state 3.
            switch (me.TwState)
            {
                case 3:
                    {
                        ReturnCode Rc = ReturnCode.Failure;
                        // Exceptions from the native call are swallowed and Rc stays Failure,
                        // which then goes through RcCc as any other return code.
                        try
                        {
                            // The handle is copied into a local because the native call takes it
                            // by ref.
                            IntPtr hWnd = me.MsgPump.Handle;
                            Rc = twain_32.Parent(me.MsgPump.pOrigin, IntPtr.Zero, DataGroup.Control, DataArgumentTypes.Parent,
                                Message.CloseDsm, ref hWnd);
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }

                        // Only a successful native result clears the destination Id. The drop to
                        // state 2 happens inside RcCc, which can also succeed when Rc failed but
                        // the condition code reads Success.
                        if ((Rc == ReturnCode.Success))
                        {
                            me.MsgPump.pDest.Id = 0;
                        }

                        // newTwState 2 is applied only on success. UpdateFailed false means a
                        // failed close is logged but does not set Failed on the Twain object.
                        return me.OperationTriplets.Control.Status.RcCc("twParent.CloseDsm", Rc, 2, false);
                    }
                case 2:
                    // Arleady Closed                    
                    MyTrace.WriteLine("twParent.CloseDsm", "twParent", TraceLevelEnum.Information);
                    return true;
                default:
                    MyTrace.WriteLine("twParent.CloseDsm", "twParent", TraceLevelEnum.Error);
                    return false;
            }
        }

        /// <summary>
        /// States 2 and below make the native open call and move to 3 on success. State 3 is a
        /// successful no-op. Any higher state logs the current state and returns false.
        /// </summary>
        public bool OpenDsm()
        {
            MyTrace.WriteLine("twParent.OpenDsm", "twParent", TraceLevelEnum.Information);
            ReturnCode Rc = ReturnCode.Failure;
            short twState = me.TwState;
            // The comparison covers every value up to 2, including 0, 1 and negatives, so an
            // uninitialized state still tries to open.
            if (((int)twState <= 2))
            {
                try
                {
                    IntPtr hWnd = me.MsgPump.Handle;
                    Rc = twain_32.Parent(me.MsgPump.pOrigin, IntPtr.Zero, DataGroup.Control, DataArgumentTypes.Parent,
                        Message.OpenDsm, ref hWnd);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
                // If the call threw, Rc is still Failure, so RcCc queries the source status before
                // it decides the result.
                return me.OperationTriplets.Control.Status.RcCc("twParent.OpenDsm", Rc, 3, false);
            }
            if ((int)twState == 3)
            {
                // Arleady Opened
                MyTrace.WriteLine("twParent.OpenDsm", "twParent", TraceLevelEnum.Information);
                return true;
            }
            MyTrace.WriteLine("twParent.OpenDsm", "twParent", TraceLevelEnum.Error);
            MyTrace.WriteLine(me.TwState.ToString(), "twParent", TraceLevelEnum.Error);
            return false;
        }

    }

    // Pass Through is outside of the STATE table so it is implemented as a function rather than a Triplet. See TWAINDG.H
    //
    public class twPassThru
    {
        private Twain me = null;

        public twPassThru(ref Twain Parent)
        {
            me = Parent;
        }

        public ReturnCode PassThru()
        {
            return default(ReturnCode);
        }

    }
    // PendingXfer
    public class twPendingXfers
    {
        private Twain me = null;

        public twPendingXfers(ref Twain Parent)
        {
            me = Parent;
        }

        /// <summary>
        /// Ends the current transfer. On success, the Count in PendingXfer picks the next state: 0
        /// means nothing is pending, giving state 5, and any other count gives state 6 for the next
        /// transfer. A failed call leaves TwState unchanged.
        /// </summary>
        public ReturnCode EndXfer(ref DataStructures.twPendingXfers PendingXfer)
        {
            ReturnCode Rc = ReturnCode.Failure;

            Rc = twain_32.PendingTransfers(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.PendingXfers, Message.EndXfer, PendingXfer);

            if ((Rc == ReturnCode.Success))
            {
                // Count is read from the same PendingXfer object that was handed to the native
                // call.
                if (PendingXfer.Count == 0)
                {
                    me.TwState = 5;
                    // 5 
                }
                else
                {
                    me.TwState = 6;
                    // 6
                }
            }

            return Rc;
        }

        /// <summary>
        /// Reads the pending-transfer data and leaves TwState unchanged.
        /// </summary>
        public ReturnCode Get(ref DataStructures.twPendingXfers PendingXfer)
        {
            return twain_32.PendingTransfers(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.PendingXfers, Message.Get, PendingXfer);
        }

        /// <summary>
        /// Discards the pending transfers. Success always sets state 5, whatever Count holds.
        /// </summary>
        public ReturnCode Reset(ref DataStructures.twPendingXfers PendingXfer)
        {
            ReturnCode Rc = ReturnCode.Failure;

            Rc = twain_32.PendingTransfers(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.PendingXfers, Message.Reset, PendingXfer);

            if ((Rc == ReturnCode.Success))
            {
                me.TwState = 5;
            }

            return Rc;
        }

        /// <summary>
        /// Unlike EndXfer and Reset, this returns the raw code and changes no state.
        /// </summary>
        public ReturnCode StopFeeder(ref DataStructures.twPendingXfers PendingXfer)
        {
            return twain_32.PendingTransfers(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.PendingXfers, Message.StopFeeder, PendingXfer);
        }
    }

    //RgbResponse
    public class twRgbResponse
    {
        private Twain me = null;

        public twRgbResponse(ref Twain Parent)
        {
            me = Parent;
        }

        public ReturnCode Reset()
        {
            return default(ReturnCode);
        }

        public ReturnCode Set()
        {
            return default(ReturnCode);
        }

    }
    // SetupFileXfer
    public class twSetupFileXfer
    {
        private Twain me = null;


        /// <summary>
        /// Every method of this class sends one message with SetupFile by ref and returns the raw
        /// ReturnCode. None of them goes through RcCc, so TwState and Failed stay untouched and the
        /// caller must check the result.
        /// </summary>
        public twSetupFileXfer(ref Twain Parent)
        {
            me = Parent;
        }

        public ReturnCode Get(ref DataStructures.twSetupFileXfer SetupFile)
        {
            return twain_32.SetupFileTransfer(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.SetupFileXfer, Message.Get, ref SetupFile);
        }

        public ReturnCode GetDefault(ref DataStructures.twSetupFileXfer SetupFile)
        {
            return twain_32.SetupFileTransfer(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.SetupFileXfer, Message.GetDefault, ref SetupFile);
        }

        public ReturnCode Reset(ref DataStructures.twSetupFileXfer SetupFile)
        {
            return twain_32.SetupFileTransfer(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.SetupFileXfer, Message.Reset, ref SetupFile);
        }

        public ReturnCode Set(ref DataStructures.twSetupFileXfer SetupFile)
        {
            return twain_32.SetupFileTransfer(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.SetupFileXfer, Message.Set, ref SetupFile);
        }
    }

    //SetupMemXfer
    public class twSetupMemXfer
    {
        private Twain me = null;


        public twSetupMemXfer(ref Twain Parent)
        {
            me = Parent;
        }


        public ReturnCode Get()
        {

            return default(ReturnCode);
        }

    }

    //Status
    public class twStatus
    {
        private Twain me = null;

        public twStatus(ref Twain Parent)
        {
            me = Parent;
        }

        /// <summary>
        /// Sends a fresh twStatus structure to the source and returns its ConditionCode afterwards.
        /// The result does not depend on the ReturnCode of this query.
        /// </summary>
        public ConditionCode Get()
        {
            ReturnCode Rc = new ReturnCode();
            DataStructures.twStatus Status = new DataStructures.twStatus();

            // Get the current status from the data source
            Rc = twain_32.DsStatus(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.Status, Message.Get, Status);
            return Status.ConditionCode;

        }
        // update ccstate
        public bool RcCc(string Message, ReturnCode Rc, short newTwState, bool UpdateFailed)
        {
            ConditionCode Msg = new ConditionCode();
            switch (Rc)
            {
                case ReturnCode.Success:
                    // The caller's label serves as both the trace text and its category.
                    MyTrace.WriteLine(Message, Message, TraceLevelEnum.Information);
                    if (newTwState > 0)
                        me.TwState = newTwState;
                    return true;

                default:
                    // The code is logged as its short number, not its enum name.
                    MyTrace.WriteLine(Message + " " + Conversions.ToString((short)Rc) + " Return Code.", Message, TraceLevelEnum.Error);
                    Msg = Get();
                    // Example: RcCc("x", Failure, 5, true) with a condition other than Success
                    // logs an error, leaves TwState unchanged, sets Failed and returns false. The
                    // same call with condition Success sets TwState to 5 and returns true.
                    switch (Msg)
                    {
                        case ConditionCode.Success:
                            MyTrace.WriteLine(Message + " " + Enum.GetName(typeof(ConditionCode), Msg) + " " + CyraNia.ScanEngine.DataStructures.twStatus.ConditionDescription(Msg), Message, TraceLevelEnum.Information);
                            if (newTwState > 0)
                                me.TwState = newTwState;
                            return true;
                        default:
                            MyTrace.WriteLine(Message + " " + Enum.GetName(typeof(ConditionCode), Msg) + " " + CyraNia.ScanEngine.DataStructures.twStatus.ConditionDescription(Msg), Message, TraceLevelEnum.Error);
                            if (UpdateFailed)
                            {
                                me.FailedReason = "See MyTrace.";
                                me.Failed = true;
                            }

                            // This second block runs under the same condition as the one above, so
                            // the FailedReason left behind is "StatusRecord.RcCc".
                            if (UpdateFailed)
                            {
                                me.FailedReason = "StatusRecord.RcCc";
                                me.Failed = true;
                            }

                            return false;
                    }
            }
        }
    }

    //UserInterface

    public class twUserInterface
    {

        private Twain me = null;

        public twUserInterface(ref Twain Parent)
        {
            me = Parent;
        }

        /// <summary>
        /// State 4 is already disabled and returns true. State 5 sends DisableDs with an empty
        /// twUserInterface and moves to 4 on success. Any other state, including 6 and 7, returns
        /// false without a call, so EndXfer or Reset must first bring the state back to 5.
        /// </summary>
        public bool DisableDs()
        {
            MyTrace.WriteLine("twUserInterface.DisableDs", "twUserInterface", TraceLevelEnum.Information);
            // The switch is on the state read at entry; only RcCc changes it afterwards.
            switch (me.TwState)
            {
                case 4:
                    MyTrace.WriteLine("twUserInterface.DisableDs", "twUserInterface", TraceLevelEnum.Information);
                    return true;
                case 5:
                    // Close the source

                    ReturnCode Rc = ReturnCode.Failure;
                    try
                    {
                        Rc = twain_32.UserInterface(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control,
                            DataArgumentTypes.UserInterface, Message.DisableDs, new DataStructures.twUserInterface());
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }

                    // Update state and error handling
                    return me.OperationTriplets.Control.Status.RcCc("twUserInterface.DisableDs", Rc, 4, false);
                default:
                    MyTrace.WriteLine("twUserInterface.DisableDs", "twUserInterface", TraceLevelEnum.Error);
                    return false;
            }
        }

        /// <summary>
        /// Enables the source only from state 4. State 5 is a successful no-op and any other state
        /// returns false. The source's UI settings come from ActiveProfile and the pump window is
        /// made its parent. UpdateFailed true means a rejected enable marks the Twain object
        /// Failed.
        /// </summary>
        public bool EnableDs()
        {
            MyTrace.WriteLine("twUserInterface.EnableDs", "twUserInterface", TraceLevelEnum.Information);
            switch (me.TwState)
            {
                case 4:
                    // Open the data source
                    break;
                case 5:
                    // already opened
                    MyTrace.WriteLine("twUserInterface.EnableDs", "twUserInterface", TraceLevelEnum.Information);
                    return true;
                default:
                    MyTrace.WriteLine("twUserInterface.EnableDs", "twUserInterface", TraceLevelEnum.Error);
                    return false;
            }
            DataStructures.twUserInterface Ui = new DataStructures.twUserInterface();
            // true gives -1, which the unchecked cast turns into ushort 65535 with all bits set;
            // false gives 0.
            Ui.ShowUI = unchecked((ushort)(-(me.ActiveProfile.ShowUi ? 1 : 0)));
            Ui.ModalUI = unchecked((ushort)(-(me.ActiveProfile.ModalUi ? 1 : 0)));
            // The message pump's window is given as the parent, and the same handle is raised to
            // topmost just below.
            Ui.hParent = me.MsgPump.Handle;

            // change the window to topmost before doing enableds, enableds returns
            // when the ds window is closed. if we minimize it, then hwndowner is not
            // topmost window, and we might see window objects from under it.

            user32.TopMostWindow(me.MsgPump.Handle);

            ReturnCode Rc = ReturnCode.Failure;
            // When SurpressDialogs is set, the pump is started just before the native call and
            // stopped right after it, whether the call returns or throws.
            if (me.SurpressDialogs)
                me.MsgPump.Start();

            try
            {
                Rc = twain_32.UserInterface(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control,
                    DataArgumentTypes.UserInterface, Message.EnableDs, Ui);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

            if (me.SurpressDialogs)
                me.MsgPump.Stop();

            // install message filter we are in state 5, officially enabled
            if (Rc == ReturnCode.Success)
                me.MsgPump.AddMessageFilter();

            // Update state and error handling
            return me.OperationTriplets.Control.Status.RcCc("twUserInterface.EnableDs", Rc, 5, true);
        }

        /// <summary>
        /// Same flow as EnableDs but sends EnableDsUiOnly. Unlike EnableDs, it does not make the
        /// pump window topmost first. The Ui structure is built before the state check, and it is
        /// used only when the state is 4.
        /// </summary>
        public bool EnableDsUiOnly()
        {
            MyTrace.WriteLine("twUserInterface.EnableDsUiOnly", "twUserInterface", TraceLevelEnum.Information);
            DataStructures.twUserInterface Ui = new DataStructures.twUserInterface();

            switch (me.TwState)
            {
                case 4:
                    // Open the data source
                    break;
                case 5:
                    // already opened
                    MyTrace.WriteLine("twUserInterface.EnableDsUiOnly", "twUserInterface", TraceLevelEnum.Information);
                    return true;
                default:
                    MyTrace.WriteLine("twUserInterface.EnableDsUiOnly", "twUserInterface", TraceLevelEnum.Error);
                    return false;
            }


            Ui.ShowUI = unchecked((ushort)(-(me.ActiveProfile.ShowUi ? 1 : 0)));
            Ui.ModalUI = unchecked((ushort)(-(me.ActiveProfile.ModalUi ? 1 : 0)));
            Ui.hParent = me.MsgPump.Handle;

            ReturnCode Rc = ReturnCode.Failure;
            if (me.SurpressDialogs)
                me.MsgPump.Start();
            try
            {
                Rc = twain_32.UserInterface(me.MsgPump.pOrigin, me.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.UserInterface,
                    Message.EnableDsUiOnly, Ui);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            if (me.SurpressDialogs)
                me.MsgPump.Stop();

            // install message filter we are in state 5, officially enabled
            if (Rc == ReturnCode.Success)
                me.MsgPump.AddMessageFilter();

            // Update state and error handling
            return me.OperationTriplets.Control.Status.RcCc("twUserInterface.EnableDsUiOnly", Rc, 5, true);
        }
    }


    // XferGroup
    public class twXferGroup
    {
        private Twain me = null;

        public twXferGroup(ref Twain Parent)
        {
            me = Parent;
        }

        public ReturnCode Get()
        {
            return default(ReturnCode);
        }

        public ReturnCode Set()
        {
            return default(ReturnCode);
        }

    }


    //Windows API stuff

    public class user32
    {
        /// <summary>
        /// Standard Win32 hook type numbers for SetWindowsHookEx; the explicit values must match
        /// the system values.
        /// </summary>
        public enum HookType : int
        {
            WH_JOURNALRECORD = 0,
            WH_JOURNALPLAYBACK = 1,
            WH_KEYBOARD = 2,
            WH_GETMESSAGE = 3,
            WH_CALLWNDPROC = 4,
            WH_CBT = 5,
            WH_SYSMSGFILTER = 6,
            WH_MOUSE = 7,
            WH_HARDWARE = 8,
            WH_DEBUG = 9,
            WH_SHELL = 10,
            WH_FOREGROUNDIDLE = 11,
            WH_CALLWNDPROCRET = 12,
            WH_KEYBOARD_LL = 13,
            WH_MOUSE_LL = 14
        }

        /// <summary>
        /// The values are implicit, starting at 0 in declaration order, so reordering the members
        /// would change the codes a hook procedure receives.
        /// </summary>
        public enum CbtHookAction
        {
            HCBT_MOVESIZE,
            HCBT_MINMAX,
            HCBT_QS,
            HCBT_CREATEWND,
            HCBT_DESTROYWND,
            HCBT_ACTIVATE,
            HCBT_CLICKSKIPPED,
            HCBT_KEYSKIPPED,
            HCBT_SYSCOMMAND,
            HCBT_SETFOCUS,
        }

        /// <summary>
        /// A delegate handed to SetWindowsHookEx must stay referenced from managed code while the
        /// hook is installed, or the garbage collector may collect it.
        /// </summary>
        public delegate int HookProc(CbtHookAction code, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowsHookEx(HookType code, HookProc func, IntPtr hInstance, int threadID);
        [DllImport("user32.dll")]
        public static extern int UnhookWindowsHookEx(IntPtr hhook);
        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(IntPtr hhook, int code, IntPtr wParam, IntPtr lParam);

        // window handle and class and title
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 GetClassName(IntPtr hwnd, System.Text.StringBuilder lpClassName, Int32 nMaxCount);

        /// <summary>
        /// Private imports used only by EnumChildWindow in this class.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetDlgCtrlID(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowLongPtr(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern UInt32 GetDlgItemText(IntPtr hDlg, int iControlID, System.Text.StringBuilder lpString, int nMaxCount);

        [DllImport("User32.dll", SetLastError = true)]
        public static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int GetWindowText(IntPtr hwnd, System.Text.StringBuilder lpString, int nMaxCount);

        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr Handle, int wMsg, int wParam, string lParam);
        /// <summary>
        /// The constructor creates empty Buttons and Text lists so consumers can add items without
        /// a null check.
        /// </summary>
        public class CbtEventArgs : EventArgs
        {
            public IntPtr Handle;
            public string Title;
            public string ClassName;
            public bool IsDialogWindow;
            public List<Control> Buttons;
            public List<string> Text;

            public CbtEventArgs()
            {
                this.Buttons = new List<Control>();
                this.Text = new List<string>();
            }
        }

        public class HookEventArgs : EventArgs
        {
            public CbtHookAction HookCode;
            public IntPtr wParam;
            public IntPtr lParam;
        }

        //
        // ENUM Windows event delegate
        //
        // Capture the text fields
        //
        public static Control EnumChildWindow(IntPtr hChild, int lParam, IntPtr hparent, string ClassFilter)
        {
            // GetClassName writes at most 39 characters plus the terminator into this 40-character
            // buffer. Longer class names are cut short, so a ClassFilter of 40 or more characters
            // never matches.
            StringBuilder Title = new StringBuilder(40);
            StringBuilder TextBuf = new StringBuilder(256);
            Int32 CtrlId;
            GetClassName(hChild, Title, Title.Capacity);
            // With textCompare false this is a binary, case-sensitive comparison. A result of 0
            // means equal.
            if (Operators.CompareString(Title.ToString(), ClassFilter, false) == 0)
            {
                CtrlId = GetDlgCtrlID(hChild);
                if ((CtrlId <= 0))
                    return null;
                // The checked cast would throw on lengths above 65535, but the 256-character
                // buffer keeps the copied length within range. A length of 0 means empty text or
                // failure, and the method returns null.
                UInt16 liResult = checked((UInt16)GetDlgItemText(hparent, CtrlId, TextBuf, TextBuf.Capacity));
                if ((liResult <= 0))
                    return null;

                // Writes an empty line first, so each matched control is traced as "id - text" on
                // its own line.
                MyTrace.WriteLine(string.Empty, TraceLevelEnum.Information);
                MyTrace.Write(Conversions.ToString(CtrlId) + " - " + TextBuf.ToString(), TraceLevelEnum.Information);
            }
            else
            {
                return null;
            }
            Control c = new Control();
            c.Text = TextBuf.ToString();
            c.Id = CtrlId;
            return c;
        }

        /// <summary>
        /// Win32 special insert-after handles; only HWND_TOPMOST is used by the helpers below.
        /// </summary>
        private static readonly IntPtr HWND_BOTTOM = (IntPtr)1;
        private static readonly IntPtr HWND_NOTOPMOST = (IntPtr)(-2);
        private static readonly IntPtr HWND_TOP = (IntPtr)0;
        private static readonly IntPtr HWND_TOPMOST = (IntPtr)(-1);
        /// <summary>
        /// Finds a top-level window by title alone, since the class is null, and makes it topmost.
        /// Flags 3 are SWP_NOSIZE and SWP_NOMOVE, so only the z-order changes and the zero
        /// coordinates are ignored. Errors are swallowed.
        /// </summary>
        public static void TopMostWindow(string WindowName)
        {

            IntPtr Handle = default(IntPtr);

            // Find the Window
            try
            {
                // FindWindow returns the first matching window, or zero when none matches; zero
                // skips SetWindowPos.
                Handle = FindWindow(null, WindowName);
                // If it is found then set the window to top most
                if (Handle != IntPtr.Zero)
                    SetWindowPos(Handle, HWND_TOPMOST, 0, 0, 0, 0, 3);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Overload for a known handle, used by EnableDs on the pump window. A zero handle does
        /// nothing, and exceptions are swallowed so the caller continues either way.
        /// </summary>
        public static void TopMostWindow(IntPtr handle)
        {

            try
            {
                if (handle != IntPtr.Zero)
                    SetWindowPos(handle, HWND_TOPMOST, 0, 0, 0, 0, 3);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
    }
}
