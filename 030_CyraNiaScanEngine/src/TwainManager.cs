/*
 * Drives one TWAIN scanning session: it loads the manager library, opens the manager with a window
 * hook as parent, attaches a data source, and moves the TWSTATE value up for acquisition and back
 * down when a transfer ends or fails. Acquisition is driven by window messages: the hook hands
 * them to ProcessCallback, which forwards them to the source. On a transfer-ready message it pulls
 * pages by memory, native or file transfer and raises per-page and completion events. All methods
 * share the state, hook, current source and application identity. Initialize must run first, and
 * Dispose walks back to state 1 and frees the library.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CyraNia.Shared.ImgScan.Twain;
using CyraNia.Utilities;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// Owns the session state and the unmanaged resources of one TWAIN connection: the loaded
    /// manager module, the window hook, the reusable event buffer and the current source. Within
    /// this class, ValidateCurrentIdentity raises State to 2, the transfer code moves it among 4, 5
    /// and 6, and CloseDownToState lowers it one level at a time.
    /// </summary>
    internal sealed class TwainManager : IDisposable
    {
        #region Members

        /// <summary>
        /// Level numbers passed to ErrorMessageEventArgs and Source.Log: 1 for errors, 2 for
        /// warnings and 3 for informational messages, so a lower number is more severe.
        /// </summary>
        private const int ErrorLevelError = 1;
        private const int ErrorLevelWarning = 2;
        private const int ErrorLevelInfo = 3;

        // Application supports the DSM2 entry points.
        private const int DF_APP2 = 0x20000000;

        /// <summary>
        /// Hook whose window is the parent handed to the manager and to sources. While UseFilter is
        /// on, its filter routes window messages to ProcessCallback. ValidateCurrentIdentity
        /// creates it anew, and ValidateDisable disposes it and sets it to null.
        /// </summary>
        private IWindowsMessageHook _windowHook;
        /// <summary>
        /// Event record passed to the source on every PROCESSEVENT call. Its EventPtr buffer holds
        /// the marshalled window message; it is allocated once and reused until ValidateDisable
        /// frees it.
        /// </summary>
        private TwainEvent _twainEvent;
        /// <summary>
        /// True while an acquisition or settings dialog is enabled and its message loop should run.
        /// StopMessageLoop clears it, so after the first call further stops do nothing.
        /// </summary>
        private bool _threadRunning;
        /// <summary>
        /// Set only when RunMessageLoop started Application.Run itself. StopMessageLoop therefore
        /// calls Application.ExitThread only for a loop this class started and never ends a
        /// caller's loop.
        /// </summary>
        private bool _applicationLoop;
        /// <summary>
        /// Settings applied to each newly attached source and passed to EnableSource. Initialize or
        /// CurrentScanSettings replaces them.
        /// </summary>
        private ScanSettings _scanSettings;
        /// <summary>
        /// Set once TwainFeederNotEmpty has stopped the feeder during the current transfer. Later
        /// pages from the stopped feeder then end the page loop without asking to stop again.
        /// ProcessGoodStates clears it.
        /// </summary>
        private bool _useTwainFeeder;
        /// <summary>
        /// Multicast handler fields behind the Add/Remove methods and the custom events below.
        /// Initialize seeds the first four with no-op delegates.
        /// </summary>
        private EventHandler<ScanningCompleteEventArgs> _onScanningComplete;
        private EventHandler<NativeScanFinishedEventArgs> _onNativeScanFinished;
        private EventHandler<FileScanFinishedEventArgs> _onFileScanFinished;
        private EventHandler<ErrorMessageEventArgs> _onErrorEvent;
        private DeviceEventHandler _onAcquireError;
        private TransferReadyHandler _onStateChange;
        private CloseRequestedHandler _onXferDone;
        private DataSourceEventHandler _onTWAINMessage;
        private Identity _appId;
        private TwainSource _source;
        /// <summary>
        /// Shared identity built once by the static constructor and returned again through
        /// WndMessageRecipient.
        /// </summary>
        internal static readonly Identity DefaultAppId;

        /// <summary>
        /// Starts at STATE_1, before anything is open. Comparisons such as State &lt;
        /// TWSTATE.STATE_4 below rely on the enum values rising with the state number.
        /// </summary>
        private TWSTATE _state = TWSTATE.STATE_1;
        /// <summary>
        /// Non-zero once the manager library is loaded or the manager has been opened.
        /// IsTwainInitialized and Dispose both test it.
        /// </summary>
        private IntPtr _twainModuleHandle = IntPtr.Zero;
        #endregion

        #region Constructors and Destructors

        static TwainManager()
        {

            Guid guid;
            int serialNumber = BitConverter.ToInt32((guid = Guid.NewGuid()).ToByteArray(), 0);

            //set up the identity
            DefaultAppId = new Identity
            {
                Id = serialNumber,
                Version = new TwainVersion
                {
                    MajorNum = (short)GetTwainVersionInfo().Major,
                    MinorNum = (short)GetTwainVersionInfo().Minor,
                    Language = LANGUAGE.USA,
                    Country = COUNTRY.USA,
                    Info = Assembly.GetExecutingAssembly().GetName().Name
                },

                ProtocolMajor = 2,
                ProtocolMinor = 0,
                SupportedGroups = (int)DG.CONTROL | (int)DG.IMAGE,
                Manufacturer = "TWAINWorkingGroup",
                ProductFamily = "Test",
                ProductName = "Basic Source"
            };
        }

        #endregion

        #region Interface

        /// <summary>
        /// Initialize all scan settings.
        /// </summary>
        public void Initialize(ScanSettings settings, Identity appId)
        {
            // The protocol and group fields below are set on the object returned by Clone, not on
            // appId itself.
            AppId = appId.Clone();
            // The protocol follows the manager in use. With the twain_32 manager the identity
            // reports 1.9 and no DF_APP2. Otherwise it reports 2.3 with DF_APP2: UseTwain32Manager
            // == false gives ProtocolMajor 2, ProtocolMinor 3 and SupportedGroups CONTROL | IMAGE
            // | 0x20000000. These fields are set before ValidateCurrentIdentity loads the module,
            // so they reflect the flag's value at this point.
            AppId.ProtocolMajor = (short)(!Twain.UseTwain32Manager ? 2 : 1);
            AppId.ProtocolMinor = (short)(!Twain.UseTwain32Manager ? 3 : 9);
            AppId.SupportedGroups = (int)DG.CONTROL | (int)DG.IMAGE | (!Twain.UseTwain32Manager ? DF_APP2 : 0);

            _scanSettings = settings;
            // Resetting to STATE_1 lets ValidateCurrentIdentity below open the manager, because it
            // acts only from that state.
            _state = TWSTATE.STATE_1;

            // The no-op delegates registered here leave these four fields non-null. No caller
            // holds a reference to them, so they survive every Remove call. LoadTwainModule and
            // InternalErrorEvent invoke _onErrorEvent without a null check and depend on this, so
            // Initialize must run before either.
            AddOnScanningCompleteHandler(delegate { });
            AddOnNativeScanFinishedHandler(delegate { });
            AddOnFileScanFinishedHandler(delegate { });
            AddOnErrorHandler(delegate { });

            // Opens the source manager. Its bool result is not checked here, so a failed open
            // shows only as an error event and a State still at 1.
            ValidateCurrentIdentity();
        }

        /// <summary>
        /// Subscribed to each source by GetDataSources and SetDataSource, so source errors reach
        /// this manager's error subscribers with the source as sender.
        /// </summary>
        private void InternalErrorEvent(object sender, ErrorMessageEventArgs e)
        {
            _onErrorEvent(sender, e);
        }

        /// <summary>
        /// Handler that is invoked upon scan completion.
        /// </summary>
        internal void AddOnScanningCompleteHandler(EventHandler<ScanningCompleteEventArgs> handler)
        {
            // Lock-free subscribe: read the current delegate, build the combined one, and publish
            // it only if no other thread replaced the field in the meantime. CompareExchange
            // returns the value it found; a mismatch means another thread changed the field first,
            // so the loop retries with the fresh value. Every Add, Remove and event accessor below
            // uses the same pattern.
            EventHandler<ScanningCompleteEventArgs> comparand, newValue;
            do
            {
                comparand = _onScanningComplete;
                newValue = (EventHandler<ScanningCompleteEventArgs>)Delegate.Combine(comparand, handler);
            } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onScanningComplete, newValue, comparand));
        }

        internal void RemoveOnScanningCompleteHandler(EventHandler<ScanningCompleteEventArgs> handler)
        {
            EventHandler<ScanningCompleteEventArgs> comparand, newValue;
            do
            {
                comparand = _onScanningComplete;
                // Delegate.Remove drops the last matching occurrence of handler. Removing a
                // handler that was never added leaves the list unchanged, and removing the final
                // entry gives null.
                newValue = (EventHandler<ScanningCompleteEventArgs>)Delegate.Remove(comparand, handler);
            } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onScanningComplete, newValue, comparand));
        }

        /// <summary>
        /// Handler that is invoked for each acquired image until the feeder
        /// is empty or the end of image scan loop is set to true.
        /// </summary>
        internal void AddOnNativeScanFinishedHandler(EventHandler<NativeScanFinishedEventArgs> handler)
        {
            EventHandler<NativeScanFinishedEventArgs> comparand, newValue;
            do
            {
                comparand = _onNativeScanFinished;
                newValue = (EventHandler<NativeScanFinishedEventArgs>)Delegate.Combine(comparand, handler);
            } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onNativeScanFinished, newValue, comparand));
        }

        internal void RemoveOnNativeScanFinishedHandler(EventHandler<NativeScanFinishedEventArgs> handler)
        {
            EventHandler<NativeScanFinishedEventArgs> comparand, newValue;
            do
            {
                comparand = _onNativeScanFinished;
                newValue = (EventHandler<NativeScanFinishedEventArgs>)Delegate.Remove(comparand, handler);
            } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onNativeScanFinished, newValue, comparand));
        }

        /// <summary>
        /// Handler that is invoked for each acquired image that was written to disk
        /// until the feeder is empty or the end of image scan loop is sent to true.
        /// </summary>
        internal void AddOnFileScanFinishedHandler(EventHandler<FileScanFinishedEventArgs> handler)
        {
            EventHandler<FileScanFinishedEventArgs> comparand, newValue;
            do
            {
                comparand = _onFileScanFinished;
                newValue = (EventHandler<FileScanFinishedEventArgs>)Delegate.Combine(comparand, handler);
            } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onFileScanFinished, newValue, comparand));
        }

        internal void RemoveOnFileScanFinishedHandler(EventHandler<FileScanFinishedEventArgs> handler)
        {
            EventHandler<FileScanFinishedEventArgs> comparand, newValue;
            do
            {
                comparand = _onFileScanFinished;
                newValue = (EventHandler<FileScanFinishedEventArgs>)Delegate.Remove(comparand, handler);
            } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onFileScanFinished, newValue, comparand));
        }

        /// <summary>
        /// Handler that is invoked when an error condition occurs in the library.
        /// </summary>
        public void AddOnErrorHandler(EventHandler<ErrorMessageEventArgs> handler)
        {
            EventHandler<ErrorMessageEventArgs> comparand, newValue;
            do
            {
                comparand = _onErrorEvent;
                newValue = (EventHandler<ErrorMessageEventArgs>)Delegate.Combine(comparand, handler);
            } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onErrorEvent, newValue, comparand));
        }

        public void RemoveOnErrorHandler(EventHandler<ErrorMessageEventArgs> handler)
        {
            EventHandler<ErrorMessageEventArgs> comparand, newValue;
            do
            {
                comparand = _onErrorEvent;
                newValue = (EventHandler<ErrorMessageEventArgs>)Delegate.Remove(comparand, handler);
            } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onErrorEvent, newValue, comparand));
        }

        /// <summary>
        /// Handler that is invoked when the source reports a device event.
        /// </summary>
        public event DeviceEventHandler OnAcquireError
        {
            add
            {
                DeviceEventHandler comparand, newValue;
                do
                {
                    comparand = _onAcquireError;
                    newValue = (DeviceEventHandler)Delegate.Combine(comparand, value);
                } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onAcquireError, newValue, comparand));
            }
            remove
            {
                DeviceEventHandler comparand, newValue;
                do
                {
                    comparand = _onAcquireError;
                    newValue = (DeviceEventHandler)Delegate.Remove(comparand, value);
                } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onAcquireError, newValue, comparand));
            }
        }

        /// <summary>
        /// Handler that is invoked upon a state change.
        /// </summary>
        internal event TransferReadyHandler OnStateChange
        {
            add
            {
                TransferReadyHandler comparand, newValue;
                do
                {
                    comparand = _onStateChange;
                    newValue = (TransferReadyHandler)Delegate.Combine(comparand, value);
                } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onStateChange, newValue, comparand));
            }
            remove
            {
                TransferReadyHandler comparand, newValue;
                do
                {
                    comparand = _onStateChange;
                    newValue = (TransferReadyHandler)Delegate.Remove(comparand, value);
                } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onStateChange, newValue, comparand));
            }
        }

        /// <summary>
        /// Handler that is invoked when a transfer has ended.
        /// </summary>
        public event CloseRequestedHandler OnXferDone
        {
            add
            {
                CloseRequestedHandler comparand, newValue;
                do
                {
                    comparand = _onXferDone;
                    newValue = (CloseRequestedHandler)Delegate.Combine(comparand, value);
                } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onXferDone, newValue, comparand));
            }
            remove
            {
                CloseRequestedHandler comparand, newValue;
                do
                {
                    comparand = _onXferDone;
                    newValue = (CloseRequestedHandler)Delegate.Remove(comparand, value);
                } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onXferDone, newValue, comparand));
            }
        }

        /// <summary>
        /// Handler that is invoked when a TWAIN message is received.
        /// </summary>
        public event DataSourceEventHandler OnTWAINMessage
        {
            add
            {
                DataSourceEventHandler comparand, newValue;
                do
                {
                    comparand = _onTWAINMessage;
                    newValue = (DataSourceEventHandler)Delegate.Combine(comparand, value);
                } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onTWAINMessage, newValue, comparand));
            }
            remove
            {
                DataSourceEventHandler comparand, newValue;
                do
                {
                    comparand = _onTWAINMessage;
                    newValue = (DataSourceEventHandler)Delegate.Remove(comparand, value);
                } while (comparand != System.Threading.Interlocked.CompareExchange(ref _onTWAINMessage, newValue, comparand));
            }
        }

        /// <summary>
        /// Current application identity used for talking to Twain sources.
        /// </summary>
        internal Identity AppId
        {
            get { return _appId; }
            private set { _appId = value; }
        }

        /// <summary>
        /// Current twain data source.
        /// </summary>
        internal TwainSource Source
        {
            get { return _source; }
            private set { _source = value; }
        }

        /// <summary>
        /// Returns whether or not the TWAIN was initilized properly.
        /// </summary>
        internal bool IsTwainInitialized
        {
            // True after a successful LoadTwainModule or a successful OPENDSM in
            // ValidateCurrentIdentity. It becomes false again after Dispose frees the module.
            get { return _twainModuleHandle != IntPtr.Zero; }
        }

        /// <summary>
        /// Current message filter/hook.
        /// </summary>
        internal IWindowsMessageHook WindowHook
        {
            get { return _windowHook; }
        }

        /// <summary>
        /// All the scan settings.
        /// </summary>
        internal ScanSettings CurrentScanSettings
        {
            get { return _scanSettings; }
            set
            {
                // Setting the value also pushes the settings to an attached source through
                // UpdateScanSettings. With no source they are only stored, and GetDataSources or
                // SetDataSource applies them when a source is attached.
                _scanSettings = value;
                if (Source != null) Source.UpdateScanSettings(_scanSettings);
            }
        }

        /// <summary>
        /// Object state.
        /// </summary>
        internal TWSTATE State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Loads the manager library once and returns whether a handle is held. A 64-bit process
        /// always uses twaindsm. A 32-bit process turns WOW64 file system redirection off while
        /// searching, and the finally block turns it back on for every exit, including returns and
        /// caught exceptions. Any exception becomes an error event and a false result.
        /// </summary>
        private bool LoadTwainModule()
        {
            try
            {
                if (_twainModuleHandle != IntPtr.Zero)
                    return true;

                // In a 64-bit process the flag is cleared before the twain_32 branch is tested,
                // which forces the twaindsm path.
                if (SystemTools.IsRunningInX64BitMode)
                    Twain.UseTwain32Manager = false;
                else
                    SystemTools.Wow64FsRedirection(false);

                var twain32 = SystemTools.FindAssemblyPath("twain_32.dll", true);
                var twaindsm = SystemTools.FindAssemblyPath("twaindsm.dll", true);

                // These two info events are raised on every call, before either path is checked.
                // They invoke _onErrorEvent directly, which needs Initialize's no-op handler in
                // place.
                _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "Could not find twain source " + twain32));
                _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "Could not find twain source " + twaindsm));

                String modulePath = String.Empty;

                // unless twaindsm is required, try twain_32 first
                if (Twain.UseTwain32Manager)
                {
                    // Reached only while UseTwain32Manager is still set, which the check above
                    // leaves true only in a 32-bit process. If no handle results, control falls
                    // through to the twaindsm attempt below.
                    modulePath = twain32;

                    if (File.Exists(modulePath))
                    {
                        _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "Found twain source " + modulePath));
                        _twainModuleHandle = NativeMethods.LoadLibrary(modulePath);
                    }
                    else
                    {
                        _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "File " + modulePath + " does not exist."));
                    }

                    if (_twainModuleHandle == IntPtr.Zero)
                    {
                        if (File.Exists(twain32))
                        {
                            _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "Found twain source " + twain32));
                            _twainModuleHandle = NativeMethods.LoadLibrary(twain32);
                        }
                        else
                        {
                            _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "File " + twain32 + " does not exist."));
                        }
                    }
                }

                // twaindsm is the manager of a 64-bit process and the fallback of a 32-bit one. A
                // successful load switches Twain.UseTwain32Manager to false for all later calls.
                if (_twainModuleHandle == IntPtr.Zero)
                {
                    if (File.Exists(twaindsm))
                    {
                        _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "Found twain source " + twaindsm));
                        _twainModuleHandle = NativeMethods.LoadLibrary(twaindsm);
                        if (_twainModuleHandle != IntPtr.Zero)
                        {
                            _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelWarning, "Setting force to use twaindsm"));
                            Twain.UseTwain32Manager = false;
                        }
                    }
                    else
                    {
                        _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "File " + twaindsm + " does not exist."));
                    }
                }

                // Either library counts as success. For example, a 32-bit process with no
                // twain_32.dll but a loadable twaindsm.dll returns true here, with
                // UseTwain32Manager now false.
                if (_twainModuleHandle != IntPtr.Zero)
                {
                    if (_onErrorEvent != null)
                        _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "Module handle Found"));

                    return true;
                }

                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Module not Loaded"));

                return false;
            }
            catch (Exception e)
            {
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Could not instansiate twain source.  Error Message received: " + e.Message));

                return false;
            }
            finally
            {
                if (!SystemTools.IsRunningInX64BitMode)
                    SystemTools.Wow64FsRedirection(true);
            }
        }

        /// <summary>
        /// Window message filter that hands messages to the source and reacts to its answers.
        /// </summary>
        /// <param name="hwnd">Window handle of the message.</param>
        /// <param name="msg">Window message.</param>
        /// <param name="wParam">Message word parameter.</param>
        /// <param name="lParam">Message long parameter.</param>
        /// <param name="handled">Set to true when the source processed the message.</param>
        /// <returns></returns>
        protected IntPtr ProcessCallback(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            try
            {
                // With a zero source Id nothing is forwarded and the message is left unhandled for
                // normal window processing. Source is dereferenced without a check; every method
                // that turns the filter on does so only after confirming Source is set.
                if (Source.Identity.Id == 0)
                {
                    handled = false;
                    return IntPtr.Zero;
                }

                // GetMessagePos packs the cursor position with x in the low 16 bits and y in the
                // high 16 bits, so 0x00C80064 gives x = 100 and y = 200. The short casts keep the
                // sign, so negative coordinates survive.
                int messagePos = UserNativeMethods.GetMessagePos();
                WinMsg winMsg = new WinMsg();

                winMsg.hwnd = hwnd;
                winMsg.message = msg;
                winMsg.wParam = wParam;
                winMsg.lParam = lParam;
                winMsg.time = UserNativeMethods.GetMessageTime();
                winMsg.x = (short)messagePos;
                winMsg.y = (short)(messagePos >> 16);

                // The buffer normally exists from ValidateCurrentIdentity, and this allocates it
                // only if it has been freed. StructureToPtr with fDeleteOld set to true tells the
                // marshaller to release the previous message's marshalled content before
                // overwriting it.
                if (_twainEvent.EventPtr == IntPtr.Zero)
                {
                    _twainEvent.EventPtr = Marshal.AllocHGlobal(Marshal.SizeOf(winMsg));
                }
                Marshal.StructureToPtr(winMsg, _twainEvent.EventPtr, true);

                // Reset before each PROCESSEVENT so the field reflects this call; the switch below
                // reads it afterward.
                _twainEvent.Message = MSG.NULL;

                TWRC rc = TwainNative.DSM_Entry(
                    Twain.UseTwain32Manager,
                    AppId, Source.Identity,
                    DG.CONTROL,
                    DAT.EVENT,
                    MSG.PROCESSEVENT, ref _twainEvent);

                // NOTDSEVENT means the message is not for the source, so it is returned unhandled.
                // Any other return code, failures included, counts as handled, and the message the
                // source reported is acted on.
                if (rc == (TWRC.NOTDSEVENT))
                {
                    handled = false;
                    return IntPtr.Zero;
                }
                else
                {
                    // Every source message is reported to OnTWAINMessage before it is acted on,
                    // including messages the switch ignores.
                    if (_onTWAINMessage != null)
                        _onTWAINMessage(this, _twainEvent.Message);

                    switch (_twainEvent.Message)
                    {
                        // XFERREADY means the source has pages ready. State moves to 5, and the
                        // transfer runs synchronously inside this window callback, pulling pages
                        // until its loop ends.
                        case MSG.XFERREADY:
                            Source.Log(ErrorLevelInfo, "Received message: " + _twainEvent.Message.ToString());
                            State = TWSTATE.STATE_5;

                            if (_onStateChange != null)
                                _onStateChange(this);

                            Exception exp = null;
                            try
                            {
                                // The configured mechanism picks the transfer routine, and
                                // TWSX_MEMFILE shares the file routine. A value outside these
                                // cases transfers nothing but still finishes through
                                // ProcessGoodStates.
                                switch (Settings.Values.TwainICapabilities.ImageXferMech)
                                {
                                    case ICAP_XFERMECH.TWSX_MEMORY:
                                        TransferImageMemory();
                                        break;
                                    case ICAP_XFERMECH.TWSX_NATIVE:
                                        TransferImageNative();
                                        break;
                                    case ICAP_XFERMECH.TWSX_FILE:
                                    case ICAP_XFERMECH.TWSX_MEMFILE:
                                        TransferFileNative();
                                        break;
                                }
                            }
                            catch (Exception e)
                            {
                                // The exception is held and passed on rather than rethrown, so the
                                // loop stop and cleanup in ProcessGoodStates run whether or not
                                // the transfer threw.
                                exp = e;
                            }

                            ProcessGoodStates(_twainEvent.Message, exp);
                            break;

                        // Close requests from the source, such as the one it sends when its own
                        // dialog is closed, end the session the same way a finished transfer does.
                        case MSG.CLOSEDSREQ:
                        case MSG.CLOSEDSOK:
                        case MSG.CLOSEDS:
                            Source.Log(ErrorLevelInfo, "Received message: " + _twainEvent.Message.ToString());
                            ProcessGoodStates(_twainEvent.Message, null);
                            break;

                        // A device event stops the message loop and raises OnAcquireError. Unlike
                        // the cases above, it does not release the filter or the source's
                        // resources.
                        case MSG.DEVICEEVENT:
                            Source.Log(ErrorLevelInfo, "Received message: " + _twainEvent.Message.ToString());

                            StopMessageLoop();

                            if (_onAcquireError != null)
                                _onAcquireError(this);

                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged, and the message is still reported as handled, so a
                // failure here never passes the message on to the window.
                Source.Log(ErrorLevelWarning, "Exception reported, error message: " + e.Message);
            }

            handled = true;
            return IntPtr.Zero;
        }

        /// <summary>
        /// Transfer the image as a native bitmap handle.
        /// </summary>
        private void TransferImageNative()
        {
            // Pulls pages by native transfer. For each page it reads IMAGEINFO, fetches a DIB
            // handle with IMAGENATIVEXFER (which must return XFERDONE), and sends ENDXFER to learn
            // how many pages remain. It then converts the DIB and raises NativeScanFinished. Any
            // failed call closes the session to state 2 and ends the loop.
            IntPtr hNewScan = IntPtr.Zero;
            ImageInfo imgInfo = new ImageInfo();
            Source.Log(ErrorLevelInfo, "Transfering native image");

            // Returning here raises no ScanningComplete, but ProcessGoodStates still runs in the
            // caller.
            if (Source.Identity.Id == 0)
                return;

            PendingXfers pxfr = new PendingXfers();
            TWCC twcc = TWCC.SUCCESS;
            TWRC twrc = TWRC.SUCCESS;
            NativeScanFinishedEventArgs eventArgs = null;
            try
            {
                do
                {
                    // Count is zeroed at the top of each page, so a break before ENDXFER leaves it
                    // at 0 and skips the feeder reset below.
                    pxfr.Count = 0;
                    hNewScan = IntPtr.Zero;
                    imgInfo = new ImageInfo();

                    //get image info
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.IMAGE, DAT.IMAGEINFO,
                        MSG.GET, imgInfo);

                    if (twrc != (TWRC.SUCCESS))
                    {
                        //something went wrong, get error code and close back down
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelInfo, "Get imageinfo returned: " + twcc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    Source.Log(ErrorLevelInfo, "Getting image return: " + twrc.ToString());
                    //transfer image as bitmap handle
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.IMAGE, DAT.IMAGENATIVEXFER, MSG.GET, ref hNewScan);

                    if (twrc != (TWRC.XFERDONE))
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelInfo, "Transfer error: " + twcc.ToString() + " DsmEntry return: " + twrc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    Source.Log(ErrorLevelInfo, "Native transfer return: " + twrc.ToString());
                    // XFERDONE moves State to 6. ENDXFER below acknowledges the page and fills
                    // pxfr.Count with the number of pages still pending, which drives the do-while
                    // condition.
                    State = TWSTATE.STATE_6;

                    //we need feeder info here or we could get a crash
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.CONTROL,
                        DAT.PENDINGXFERS,
                        MSG.ENDXFER,
                        pxfr);

                    if (twrc != TWRC.SUCCESS)
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelWarning, "Get end xfer return: " + twcc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    Source.Log(ErrorLevelInfo, "Native Scan: " + twrc.ToString());
                    if (hNewScan != IntPtr.Zero)
                    {
                        Source.Log(ErrorLevelInfo, "Good scan, creating image: " + twrc.ToString());
                        Source.Log(ErrorLevelInfo, ConvertImageInfo(imgInfo));
                        BitmapSource bitSrc = new BitmapSource(hNewScan);
                        Bitmap finalBitmap = bitSrc.ConvertDib();
                        bitSrc.Dispose();
                        // The third argument tells subscribers whether more pages are pending. A
                        // handler answers through ContinueScanning and StopFeeder on the same
                        // object.
                        eventArgs = new NativeScanFinishedEventArgs(finalBitmap, imgInfo, pxfr.Count != 0);
                        if (_onNativeScanFinished != null)
                            _onNativeScanFinished(this, eventArgs);

                        // How the loop ends: with ContinueScanning true, it goes on while pages
                        // remain. With it false, a false StopFeeder ends the loop at once. With
                        // StopFeeder true and the feeder not yet stopped, TwainFeederNotEmpty
                        // sends STOPFEEDER. On success it returns true, the loop keeps draining
                        // pages already pending, and the next false answer breaks because
                        // _useTwainFeeder is now set. If the stop fails, or feeder and auto scan
                        // aren't both on, it returns false and the loop breaks.
                        if (!eventArgs.ContinueScanning &&
                           (_useTwainFeeder || !eventArgs.StopFeeder || !TwainFeederNotEmpty(pxfr)))
                            break;
                    }
                    else
                    {
                        Source.Log(ErrorLevelWarning, "Good scan, but no image!");
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }
                } while (pxfr.Count != 0);

                // Count is non-zero here when the loop was left by a break after ENDXFER, such as
                // a handler ending it early. RESET discards the pages still pending, after State
                // is moved back to 5.
                if (pxfr.Count != 0)
                {
                    State = TWSTATE.STATE_5;
                    Source.Log(ErrorLevelInfo, "Resetting feeder");
                    //stop feeder
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.CONTROL, DAT.PENDINGXFERS,
                        MSG.RESET,
                        pxfr);

                    if (twrc != TWRC.SUCCESS)
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelWarning, "Reset return: " + twcc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                    }

                    Source.Log(ErrorLevelInfo, "Reset feeder return: " + twrc.ToString());
                }

                // A session already closed down to state 2 by a break above keeps that state.
                bool closedDown = State < TWSTATE.STATE_4;
                if (!closedDown)
                    State = TWSTATE.STATE_4;

                // ScanningComplete carries no exception when the loop ended without closing the
                // session down; otherwise it carries one describing the early end.
                if (_onScanningComplete != null)
                    _onScanningComplete(this, new ScanningCompleteEventArgs(closedDown ? new InvalidOperationException("Native transfer ended and the session was closed down.") : null));
            }
            catch (Exception e)
            {
                // An exception anywhere in the loop closes the session to state 2 and is reported
                // through ScanningComplete. The failing page raises no per-page event.
                CloseDownToState(TWSTATE.STATE_2);
                Source.Log(ErrorLevelWarning, "Native transfer error: " + e.Message);
                if (_onScanningComplete != null)
                    _onScanningComplete(this, new ScanningCompleteEventArgs(e));
            }
        }

        /// <summary>
        /// Transfer the image into a file written by the source.
        /// </summary>
        private void TransferFileNative()
        {
            // Runs the same page loop as the native transfer, but the source writes each page to a
            // file. Before each transfer SETUPFILEXFER hands it the format and a fresh path, and
            // IMAGEFILEXFER performs the write. FileScanFinished then carries that path instead of
            // a bitmap.
            ImageInfo imgInfo = new ImageInfo();
            Source.Log(ErrorLevelInfo, "Transfering file ");

            if (Source.Identity.Id == 0)
                return;

            PendingXfers pxfr = new PendingXfers();
            TWCC twcc = TWCC.SUCCESS;
            TWRC twrc = TWRC.SUCCESS;
            FileScanFinishedEventArgs eventArgs = null;
            try
            {
                do
                {
                    pxfr.Count = 0;
                    imgInfo = new ImageInfo();

                    //get image info
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.IMAGE, DAT.IMAGEINFO,
                        MSG.GET, imgInfo);

                    if (twrc != (TWRC.SUCCESS))
                    {
                        //something went wrong, get error code and close back down
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelInfo, "Get imageinfo returned: " + twcc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    SetupFileXfer setup = new SetupFileXfer();

                    // The format comes from the configured capabilities, and its enum member's
                    // name, lower-cased, becomes the extension. The output directory must end with
                    // a separator, because GetNewFileName joins it without one.
                    ICAP_IMAGEFILEFORMAT imageFileFormat = Settings.Values.TwainICapabilities.ImageFileFormatValue;
                    setup.Format = imageFileFormat;
                    setup.FileName = GetNewFileName(Source.ScanSettings.OutputDirectory, setup.Format.ToString().ToLower());
                    setup.VRefNum = 0;

                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.CONTROL, DAT.SETUPFILEXFER,
                        MSG.SET, ref setup);

                    if (twrc != (TWRC.SUCCESS))
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelWarning, "Setup file xfer returned: " + twcc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    IntPtr fileHandle = IntPtr.Zero;
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.IMAGE, DAT.IMAGEFILEXFER,
                        MSG.GET, ref fileHandle);

                    if (twrc == (TWRC.XFERDONE))
                    {
                        State = TWSTATE.STATE_6;
                    }
                    else
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelInfo, "Get file xfer return: " + twcc.ToString() + " DsmEntry return: " + twrc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    //update feeder count
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.CONTROL,
                        DAT.PENDINGXFERS,
                        MSG.ENDXFER,
                        pxfr);

                    if (twrc != (TWRC.SUCCESS))
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelWarning, "Get end xfer return: " + twcc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    Source.Log(ErrorLevelInfo, ConvertImageInfo(imgInfo));
                    eventArgs = new FileScanFinishedEventArgs(setup.FileName, imgInfo, pxfr.Count != 0);

                    if (_onFileScanFinished != null)
                        _onFileScanFinished(this, eventArgs);

                    // Same break rule as the native loop: a false ContinueScanning with StopFeeder
                    // set asks TwainFeederNotEmpty to stop the feeder once, and the pages already
                    // pending are drained.
                    if (!eventArgs.ContinueScanning &&
                       (_useTwainFeeder || !eventArgs.StopFeeder || !TwainFeederNotEmpty(pxfr)))
                        break;
                } while (pxfr.Count != 0);

                if (pxfr.Count != 0)
                {
                    State = TWSTATE.STATE_5;
                    Source.Log(ErrorLevelInfo, "Resetting feeder");
                    //stop feeder
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.CONTROL, DAT.PENDINGXFERS,
                        MSG.RESET,
                        pxfr);

                    // A failed RESET here is only logged. State stays at 5 and is then set to 4
                    // below.
                    if (twrc != (TWRC.SUCCESS))
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelWarning, "Reset return " + twcc.ToString());
                    }

                    Source.Log(ErrorLevelInfo, "Reset feeder return: " + twrc.ToString());
                }

                bool closedDown = State < TWSTATE.STATE_4;
                if (!closedDown)
                    State = TWSTATE.STATE_4;

                if (_onScanningComplete != null)
                    _onScanningComplete(this, new ScanningCompleteEventArgs(closedDown ? new InvalidOperationException("File transfer ended and the session was closed down.") : null));
            }
            catch (Exception e)
            {
                CloseDownToState(TWSTATE.STATE_2);
                Source.Log(ErrorLevelWarning, "File transfer error: " + e.Message);
                if (_onScanningComplete != null)
                    _onScanningComplete(this, new ScanningCompleteEventArgs(e));
            }
        }

        /// <summary>
        /// Transfer the image using a block of unmanaged memory.
        /// </summary>
        private void TransferImageMemory()
        {
            // Pulls pages by buffered memory transfer. SETUPMEMXFER gives the preferred strip
            // size, and the source fills an app-owned buffer of that size one strip at a time. The
            // strips are gathered into a managed array behind a 512-byte gap, which
            // BitmapSource.ConvertDib turns into a Bitmap. Pages are reported through
            // NativeScanFinished, as with native transfers.
            ImageInfo imgInfo = new ImageInfo();

            //get image information
            Source.Log(ErrorLevelInfo, "Transfering memory");

            if (Source.Identity.Id == 0)
                return;

            PendingXfers pxfr = new PendingXfers();
            TWCC twcc = TWCC.SUCCESS;
            TWRC twrc = TWRC.SUCCESS;
            Bitmap finalBitmap = null;
            Byte[] hbuffer = null;

            IntPtr htotal, readBytes, htotal2;

            NativeScanFinishedEventArgs eventArgs = null;

            try
            {
                do
                {
                    pxfr.Count = 0;
                    imgInfo = new ImageInfo();

                    //get image info
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.IMAGE, DAT.IMAGEINFO,
                        MSG.GET, imgInfo);

                    if (twrc != (TWRC.SUCCESS))
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelInfo, "Get imageinfo returned: " + twcc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    SetupMemXfer setupMem = new SetupMemXfer();

                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.CONTROL, DAT.SETUPMEMXFER, MSG.GET,
                        ref setupMem);

                    if (twrc != (TWRC.SUCCESS))
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelWarning, "Get image memory xfer returned: " + twcc.ToString());
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    // Allocated through DsmMemory with the preferred size. A zero result ends the
                    // loop with the session closed to state 2, before the try whose finally would
                    // release it.
                    IntPtr hdata = DsmMemory.Allocate((int)setupMem.Preferred);
                    if (hdata == IntPtr.Zero)
                    {
                        Source.Log(ErrorLevelWarning, "Out of memory while capturing images.");
                        CloseDownToState(TWSTATE.STATE_2);
                        break;
                    }

                    IntPtr hmem = IntPtr.Zero;
                    try
                    {
                        // APPOWNS together with POINTER tells the source that this process owns
                        // the buffer and that TheMem is a plain pointer. The finally block below
                        // frees it with FreeHGlobal.
                        var memory = new TwainMemory
                        {
                            Flags = TWMF.APPOWNS | TWMF.POINTER,
                            Length = setupMem.Preferred,
                            TheMem = hmem = Marshal.AllocHGlobal((int)setupMem.Preferred)
                        };

                        if (memory.TheMem == IntPtr.Zero)
                        {
                            twcc = TWCC.LOWMEMORY;
                            Source.Log(ErrorLevelInfo, "Get imagememxfer return: " + twcc.ToString());
                            CloseDownToState(TWSTATE.STATE_2);
                            break;
                        }

                        var transfer = new ImageMemoryXfer { Memory = memory };
                        NativeMethods.ZeroMemory(transfer.Memory.TheMem, (IntPtr)(long)transfer.Memory.Length);

                        // htotal is the managed array length and starts at the 512-byte gap.
                        // readBytes counts the image bytes received so far. htotal2 is the offset
                        // where the next strip lands.
                        htotal = new IntPtr(512);
                        htotal2 = new IntPtr(512);
                        readBytes = IntPtr.Zero;

                        // Strips are appended in order. With two strips of 1000 and 800 bytes: the
                        // first pass has htotal2 = 512 and htotal becomes 1512, so a 1512-byte
                        // array gets the strip at 512. The second pass has htotal2 = 1512,
                        // readBytes becomes 1800 and htotal 2312; the first 1512 bytes are copied
                        // over and the new strip lands at 1512. The loop ends once a call returns
                        // XFERDONE, after that last strip is copied.
                        while (twrc == (TWRC.SUCCESS))
                        {
                            // the first 512 bytes of the buffer are kept free for the image header
                            htotal2 = new IntPtr(512 + (int)readBytes);
                            // Each GET receives the same buffer address, length and flags, so
                            // every strip starts at the buffer's beginning and overwrites the
                            // previous strip after it has been copied out.
                            transfer.Memory.Flags = memory.Flags;
                            transfer.Memory.Length = memory.Length;
                            transfer.Memory.TheMem = memory.TheMem;

                            twrc = TwainNative.DSM_Entry(
                                Twain.UseTwain32Manager,
                                AppId, Source.Identity,
                                DG.IMAGE, DAT.IMAGEMEMXFER, MSG.GET,
                                transfer);

                            if (twrc == (TWRC.XFERDONE))
                            {
                                readBytes = (IntPtr)((long)readBytes + transfer.BytesWritten);
                                // XFERDONE marks the page's last strip. Its bytes still count and
                                // are copied below before the loop condition ends the loop.
                                State = TWSTATE.STATE_6;
                            }
                            else if (twrc == (TWRC.SUCCESS))
                            {
                                readBytes = (IntPtr)((long)readBytes + transfer.BytesWritten);
                            }
                            else
                            {
                                twcc = FillErrorInfo(AppId, Source.Identity);
                                Source.Log(ErrorLevelInfo, "Get imagememxfer return: " + twcc.ToString());
                                CloseDownToState(TWSTATE.STATE_2);
                                break;
                            }

                            htotal = (IntPtr)((long)htotal + transfer.BytesWritten);

                            //copy the received block behind the data read so far
                            Byte[] buffer2 = new byte[(int)htotal];

                            if (hbuffer != null)
                                Buffer.BlockCopy(hbuffer, 0, buffer2, 0, (int)htotal - (int)transfer.BytesWritten);

                            hbuffer = buffer2;
                            buffer2 = null;

                            Marshal.Copy(transfer.Memory.TheMem, hbuffer, (int)htotal2, (int)transfer.BytesWritten);
                        }

                        // Anything other than XFERDONE after the strip loop means a strip failed,
                        // so the page is abandoned and the session closed to state 2.
                        if (twrc != (TWRC.XFERDONE))
                        {
                            twcc = FillErrorInfo(AppId, Source.Identity);
                            Source.Log(ErrorLevelWarning, "Get memory return: " + twcc.ToString() + " DsmEntry return: " + twrc.ToString());
                            CloseDownToState(TWSTATE.STATE_2);
                            break;
                        }
                        //update feeder count, need to do it after the loop or it does not update
                        twrc = TwainNative.DSM_Entry(
                            Twain.UseTwain32Manager,
                            AppId, Source.Identity,
                            DG.CONTROL, DAT.PENDINGXFERS,
                            MSG.ENDXFER,
                            pxfr);

                        if (twrc != (TWRC.SUCCESS))
                        {
                            twcc = FillErrorInfo(AppId, Source.Identity);
                            Source.Log(ErrorLevelWarning, "Get end xfer return: " + twcc.ToString());
                            CloseDownToState(TWSTATE.STATE_2);
                            break;
                        }

                        Source.Log(ErrorLevelInfo, ConvertImageInfo(imgInfo));
                        // readBytes, not the array length, gives the image size; the array holds
                        // 512 extra bytes at its front.
                        finalBitmap = BitmapSource.ConvertDib(transfer, imgInfo, hbuffer, (int)readBytes);

                        if (finalBitmap == null)
                        {
                            Source.Log(ErrorLevelWarning, "Memory does not contain normally expected scan data. If a JPEG was expected then perhaps scanner does not accept custom settings for JPEG (must use default JPEG settings).");
                            CloseDownToState(TWSTATE.STATE_2);
                            break;
                        }

                        Source.Log(ErrorLevelInfo, ConvertImageInfo(imgInfo));
                        eventArgs = new NativeScanFinishedEventArgs(finalBitmap, imgInfo, pxfr.Count != 0);

                        if (_onNativeScanFinished != null)
                            _onNativeScanFinished(this, eventArgs);

                        // Same break rule as the native loop. Breaking here leaves through the
                        // finally below, which frees this page's buffers.
                        if (!eventArgs.ContinueScanning &&
                           (_useTwainFeeder || !eventArgs.StopFeeder || !TwainFeederNotEmpty(pxfr)))
                            break;
                    }
                    finally
                    {
                        // This finally runs on every exit from the page, including the breaks, so
                        // hdata and the transfer buffer are released once per page.
                        DsmMemory.Unlock(hdata);
                        DsmMemory.Free(hdata);
                        if (hmem != IntPtr.Zero)
                            Marshal.FreeHGlobal(hmem);
                    }
                } while (pxfr.Count != 0);

                // As in the other routines, pages still pending after an early break are discarded
                // with RESET, and a failure is only logged.
                if (pxfr.Count != 0)
                {
                    State = TWSTATE.STATE_5;
                    Source.Log(ErrorLevelInfo, "Resetting feeder");
                    //stop feeder
                    twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, Source.Identity,
                        DG.CONTROL, DAT.PENDINGXFERS,
                        MSG.RESET,
                        pxfr);

                    if (twrc != (TWRC.SUCCESS))
                    {
                        twcc = FillErrorInfo(AppId, Source.Identity);
                        Source.Log(ErrorLevelWarning, "Reset return " + twcc.ToString());
                    }

                    Source.Log(ErrorLevelInfo, "Reset feeder return: " + twrc.ToString());
                }

                bool closedDown = State < TWSTATE.STATE_4;
                if (!closedDown)
                    State = TWSTATE.STATE_4;

                if (_onScanningComplete != null)
                    _onScanningComplete(this, new ScanningCompleteEventArgs(closedDown ? new InvalidOperationException("Memory transfer ended and the session was closed down.") : null));
            }
            catch (Exception e)
            {
                CloseDownToState(TWSTATE.STATE_2);
                Source.Log(ErrorLevelWarning, "Memory transfer error: " + e.Message);
                if (_onScanningComplete != null)
                    _onScanningComplete(this, new ScanningCompleteEventArgs(e));
            }
        }

        /// <summary>
        /// Stops the Twain feeder when feeder and auto scan are enabled.
        /// </summary>
        /// <param name="pxfr">Holderfor the Twain feeder information.</param>
        /// <returns>True if the feeder was stopped</returns>
        private bool TwainFeederNotEmpty(PendingXfers pxfr)
        {
            // An unset (null) feeder or auto-scan capability counts as off. A successful
            // STOPFEEDER also sets _useTwainFeeder, which the page loops read as meaning the
            // feeder is already stopped. Every other path returns false, which makes the calling
            // loop break.
            Source.Log(ErrorLevelInfo, "Twain feeder: ");

            if (!Settings.CurrentValues.TwainCapabilities.IsFeederEnabled.HasValue || !Settings.CurrentValues.TwainCapabilities.IsFeederEnabled.Value)
            {
                Source.Log(ErrorLevelInfo, "Feeder not active");
                return false;
            }

            if (!Settings.CurrentValues.TwainCapabilities.IsAutoScanEnabled.HasValue || !Settings.CurrentValues.TwainCapabilities.IsAutoScanEnabled.Value)
            {
                Source.Log(ErrorLevelInfo, "Feeder not using Auto scan");
                return false;
            }

            TWRC twainrc = TwainNative.DSM_Entry(
                Twain.UseTwain32Manager,
                AppId, Source.Identity,
                DG.CONTROL, DAT.PENDINGXFERS,
                MSG.STOPFEEDER,
                pxfr);

            if (twainrc != (TWRC.SUCCESS))
            {
                TWCC twainfailure = FillErrorInfo(AppId, Source.Identity);
                Source.Log(ErrorLevelInfo, "Stop feeder: " + twainfailure.ToString());
                return false;
            }

            _useTwainFeeder = true;
            return true;
        }

        /// <summary>
        /// imageDir is joined without a separator, so it must end with one. "C:\Scans\" gives a
        /// name like "C:\Scans\-TWAINScan-3f2a1.tiff". The five leading GUID characters are hex
        /// digits, allowing 1,048,576 distinct names. A name whose file already exists is not used.
        /// </summary>
        private static string GetNewFileName(string imageDir, string fileFormat)
        {
            Guid guid;
            string ext = "-TWAINScan-";

            string path;
            do
            {
                // Each retry draws a new GUID. A name is known to be free only at the moment of
                // the File.Exists check, because the source writes the file later.
                guid = Guid.NewGuid();
                var id = ext + guid.ToString().Substring(0, 5);
                path = imageDir + id + "." + fileFormat;
            } while (File.Exists(path));

            return path;
        }

        private string ConvertImageInfo(ImageInfo imginfo)
        {
            // Formats the nine image-info fields one per line for the transfer logs.
            return "XResolution: " + imginfo.XResolution.ToString() + "\n" +
                   "YResolution: " + imginfo.YResolution.ToString() + "\n" +
                   "PixelType: " + imginfo.PixelType.ToString() + "\n" +
                   "ImageLength: " + imginfo.ImageLength.ToString() + "\n" +
                   "ImageWidth: " + imginfo.ImageWidth.ToString() + "\n" +
                   "BitsPerPixel: " + imginfo.BitsPerPixel.ToString() + "\n" +
                   "SamplesPerPixel: " + imginfo.SamplesPerPixel.ToString() + "\n" +
                   "Compression: " + imginfo.Compression.ToString() + "\n" +
                   "Planar: " + imginfo.Planar.ToString();
        }
        #endregion

        /// <summary>
        /// Finishes a transfer: stops the loop, releases the filter and refreshes the capabilities.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        protected void ProcessGoodStates(MSG message, Exception ex)
        {
            // Runs once a transfer or close request finishes. The feeder flag is cleared and the
            // message loop and filter are stopped first. It then clears the static
            // ScanSettings.ImageAcquireThreadState and reads back settings and capabilities from
            // the source. Only after that does it call Source.ReleaseTwainResources and raise
            // OnXferDone, so subscribers are notified last.
            _useTwainFeeder = false;

            StopMessageLoop();
            ReleaseMessageFilter();

            ScanSettings.ImageAcquireThreadState = false;
            Source.UpdateSettingsFromDataSourceCurrentlyEnabled();
            // Only the GET entries of the custom capability list are queried, through the filtered
            // overload, so SET entries are not sent again after every scan.
            Settings.UpdateCustomCaps(GetCurrentTwtCapabilitiesValues(Settings.CustomCapabilities, CAPMSG.GET));
            Source.ReleaseTwainResources();

            if (_onXferDone != null)
                _onXferDone(this, message);
        }

        protected void ReleaseMessageFilter()
        {
            // Turns the hook's filter off so ProcessCallback stops receiving messages. The hook
            // and its window stay alive for the next acquisition.
            if (_windowHook != null)
                _windowHook.UseFilter = false;
        }

        private void RunMessageLoop()
        {
            // Blocks only when this thread has no message loop yet. Application.Run then pumps
            // messages, delivering the source's callbacks to ProcessCallback, until
            // StopMessageLoop calls ExitThread. When a loop is already running, as on a WinForms
            // UI thread, it returns at once and callbacks arrive through that loop.
            if (!_threadRunning) return;

            if (!Application.MessageLoop)
            {
                _applicationLoop = true;
                Application.Run(new ApplicationContext());
            }
        }

        private void StopMessageLoop()
        {
            // Repeated calls do nothing after the first, because _threadRunning is cleared.
            // ExitThread is called only for a loop that RunMessageLoop started.
            try
            {
                if (_threadRunning)
                {
                    Source.Log(ErrorLevelInfo, "Stop message loop");
                    _threadRunning = false;
                    if (_applicationLoop)
                    {
                        _applicationLoop = false;
                        Application.ExitThread();
                    }

                }
            }
            catch (Exception e)
            {
                Source.Log(ErrorLevelWarning, "Stop message exception " + e.Message);
            }
        }

        /// <summary>
        /// Opens the source manager and moves State from 1 to 2. It creates a fresh hook wired to
        /// ProcessCallback, allocates the event buffer, loads the library if needed, and sends
        /// OPENDSM with the hook's window as parent. On success it sets the module handle to 1 and
        /// fetches the twaindsm memory entry points. It also hands the new hook to any existing
        /// source and returns true.
        /// </summary>
        internal bool ValidateCurrentIdentity()
        {
            // Only open the source manager from the initial state.
            if (State == TWSTATE.STATE_1)
            {

                _windowHook = new WindowMessageHook {FilterMessageCallback = new FilterMessage(ProcessCallback)};

                // The UI have create a handle for us
                IntPtr windowHandle = _windowHook.WindowHandle;

                // Allocated before OPENDSM, so the buffer exists even when the open fails;
                // ValidateDisable is where it is freed.
                _twainEvent.EventPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinMsg)));

                if (!IsTwainInitialized)
                {
                    if (!LoadTwainModule() && _onErrorEvent != null)
                        _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelWarning, "Scanner could not be set"));
                }

                TWRC twrc = TwainNative.DSM_Entry(Twain.UseTwain32Manager, AppId, IntPtr.Zero,
                         DG.CONTROL, DAT.PARENT, MSG.OPENDSM, ref windowHandle);

                if (twrc == TWRC.SUCCESS)
                {
                    _twainModuleHandle = new IntPtr(1);

                    // the twaindsm manager hands out its memory entry points
                    if (!Twain.UseTwain32Manager)
                    {
                        TwainEntryPoint entryPoint = new TwainEntryPoint();
                        // Uses the overload without the manager flag, since this branch runs only
                        // for twaindsm. A failed call is ignored and DsmMemory.SetEntryPoint is
                        // skipped.
                        twrc = TwainNative.DSM_Entry(AppId, IntPtr.Zero,
                            DG.CONTROL, DAT.ENTRYPOINT, MSG.GET,
                            entryPoint);

                        if (twrc == TWRC.SUCCESS)
                            DsmMemory.SetEntryPoint(entryPoint);
                    }

                    // A source that already exists is switched to the hook just created.
                    if (Source != null)
                        Source.SetWindowHook(_windowHook);

                    State = TWSTATE.STATE_2;
                    return true;
                }

                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "user select return: " + twrc.ToString()));
            }
            else
            {
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelInfo, "Current state is wrong, should be state 3"));
            }

            return false;
        }

        /// <summary>
        /// Closes the manager from state 2: it stops the loop, turns off the filter, disposes the
        /// source without setting Source to null, clears the memory entry points and sends
        /// CLOSEDSM. A failed CLOSEDSM returns false with the hook still alive. When AppId.Id is
        /// already 0, no CLOSEDSM is sent and State stays at 2 for the caller to change, as
        /// CloseDownToState does. Zeroing AppId.Id at the end makes a second call skip CLOSEDSM.
        /// </summary>
        internal bool ValidateDisable()
        {
            // First check that the source manager is open
            if (State == TWSTATE.STATE_2)
            {
                StopMessageLoop();
                _windowHook.UseFilter = false;

                if (Source != null)
                    Source.Dispose();

                DsmMemory.SetEntryPoint(null);

                if (AppId.Id != 0)
                {
                    IntPtr hParent = _windowHook.WindowHandle;

                    TWRC twrc = TwainNative.DSM_Entry(
                        Twain.UseTwain32Manager,
                        AppId, IntPtr.Zero,
                        DG.CONTROL, DAT.PARENT, MSG.CLOSEDSM,
                        ref hParent);

                    if (twrc != (TWRC.SUCCESS))
                    {
                        if (_onErrorEvent != null)
                            _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelWarning, "Disable source UI: "));

                        return false;
                    }

                    State = TWSTATE.STATE_1;

                }

                _windowHook.Dispose();
                _windowHook = null;

                if (_twainEvent.EventPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_twainEvent.EventPtr);
                    _twainEvent.EventPtr = IntPtr.Zero;
                }

                AppId.Id = 0;
                return true;
            }
            else
            {
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelWarning, "Disable the wrong state should be state 2."));
            }

            return false;
        }

        /// <summary>
        /// Turns the filter on and asks the source to drop its own dialog through
        /// DisableScanSourceUI. That result also serves as the thread-running flag, so the finally
        /// block keeps the filter on only when it is true. A TWAIN exception closes the session to
        /// state 2.
        /// </summary>
        internal bool SetupForAcquire()
        {
            var threadRunning = false;
            try
            {
                if (Source != null)
                {
                    // Give the Message Filter the acquire info
                    _windowHook.UseFilter = true;
                    threadRunning = Source.DisableScanSourceUI();
                    return threadRunning;
                }
                else
                {
                    if (_onErrorEvent != null)
                        _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "No current source"));

                    return false;
                }
            }
            catch (ExceptionTwain twainException)
            {
                CloseDownToState(TWSTATE.STATE_2);
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Error disable: " + twainException.Message));

                return false;
            }
            finally
            {
                if (!threadRunning)
                    ReleaseMessageFilter();
            }
        }

        /// <summary>
        /// Same pattern for releasing the source's resources: the filter is turned off unless the
        /// release reported success, and a TWAIN exception closes the session to state 2.
        /// </summary>
        internal bool ReleaseTwainResources()
        {
            var released = false;
            try
            {
                if (Source != null)
                {
                    released = Source.ReleaseTwainResources();
                    return released;
                }

                return false;
            }
            catch (ExceptionTwain twainException)
            {
                CloseDownToState(TWSTATE.STATE_2);
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Error disable: " + twainException.Message));

                return false;
            }
            finally
            {
                if (!released)
                    ReleaseMessageFilter();
            }
        }

        /// <summary>
        /// Enables the source with the stored settings; on success it marks the loop as running and
        /// enters RunMessageLoop. With no loop on this thread, the call therefore returns only
        /// after StopMessageLoop ends the loop. The finally block turns the filter off only when
        /// enabling failed; after success, ProcessGoodStates or CloseDownToState does it.
        /// </summary>
        internal bool StartAcquire(bool showUI)
        {
            bool rc = false;
            try
            {
                if (Source != null)
                {
                    _windowHook.UseFilter = true;
                    rc = Source.EnableSource(_scanSettings);

                    if (rc)
                    {
                        _threadRunning = true;
                        RunMessageLoop();
                    }

                    return rc;
                }

                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "No current source"));

                return false;
            }
            catch (ExceptionTwain twainException)
            {
                CloseDownToState(TWSTATE.STATE_2);
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Error enable: " + twainException.Message));

                return false;
            }
            finally
            {
                if (!rc) ReleaseMessageFilter();
            }
        }

        /// <summary>
        /// Same sequence as StartAcquire, but it opens only the source's settings dialog through
        /// EnableSourceUIOnly. The loop then runs until a close message reaches ProcessCallback and
        /// ProcessGoodStates stops it.
        /// </summary>
        internal bool ShowSourceSettings(bool showUI)
        {
            bool rc = false;
            try
            {
                if (Source != null)
                {
                    _windowHook.UseFilter = true;
                    rc = Source.EnableSourceUIOnly();

                    if (rc)
                    {
                        _threadRunning = true;
                        RunMessageLoop();
                    }

                    return rc;
                }

                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "No current source"));

                return false;
            }
            catch (ExceptionTwain twainException)
            {
                CloseDownToState(TWSTATE.STATE_2);
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Error enable: " + twainException.Message));

                return false;
            }
            finally
            {
                if (!rc) ReleaseMessageFilter();
            }
        }

        /// <summary>
        /// Routes one capability by its Message: SET goes to Source.SetCapability and anything else
        /// to GetCapability. Without a source, or after a TWAIN exception (which also closes the
        /// session to state 2), the input comes back unchanged.
        /// </summary>
        public CapabilityValues GetCurrentTwtCapabilitiesValues(CapabilityValues capabilityValues)
        {
            CapabilityValues capValues;

            try
            {
                if (Source != null)
                {
                    if (capabilityValues.Message == CAPMSG.SET)
                        return capValues = Source.SetCapability(capabilityValues);
                    else
                        return capValues = Source.GetCapability(capabilityValues);
                }
                else
                {
                    return capValues = capabilityValues;
                }
            }
            catch (ExceptionTwain twainException)
            {
                CloseDownToState(TWSTATE.STATE_2);
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Error:" + twainException.Message));
                capValues = capabilityValues;
            }
            return capValues;
        }

        /// <summary>
        /// Applies each entry in order, routed by its own Message. With no source it returns an
        /// empty list, unlike the single-value overload. On a TWAIN exception it closes to state 2
        /// and returns the input list, dropping the results already gathered: if the second of
        /// three entries throws, the caller gets the original three back.
        /// </summary>
        public List<CapabilityValues> GetCurrentTwtCapabilitiesValues(List<CapabilityValues> capabilityValues)
        {
            List<CapabilityValues> capValues = new List<CapabilityValues>();

            try
            {
                if (Source != null)
                {
                    foreach (CapabilityValues caps in capabilityValues)
                    {
                        if (caps.Message == CAPMSG.SET)
                            capValues.Add(Source.SetCapability(caps));
                        else
                            capValues.Add(Source.GetCapability(caps));
                    }
                }
                else
                {
                    return capValues;
                }
            }
            catch (ExceptionTwain twainException)
            {
                CloseDownToState(TWSTATE.STATE_2);
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Error:" + twainException.Message));

                return capabilityValues;
            }

            return capValues;
        }

        /// <summary>
        /// Like the previous overload, but only entries whose Message equals capMsg are processed
        /// and the rest are left out of the result. With capMsg GET and entries [GET a, SET b, GET
        /// c], only a and c are queried and two results are returned.
        /// </summary>
        public List<CapabilityValues> GetCurrentTwtCapabilitiesValues(List<CapabilityValues> capabilityValues, CAPMSG capMsg)
        {
            List<CapabilityValues> capValues = new List<CapabilityValues>();

            try
            {
                if (Source != null)
                {
                    foreach (var caps in capabilityValues.Where(caps => caps.Message == capMsg))
                    {
                        if (caps.Message == CAPMSG.SET)
                            capValues.Add(Source.SetCapability(caps));
                        else
                            capValues.Add(Source.GetCapability(caps));
                    }
                }
                else
                {
                    return capValues;
                }
            }
            catch (ExceptionTwain twainException)
            {
                CloseDownToState(TWSTATE.STATE_2);
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Error:" + twainException.Message));
                return capabilityValues;
            }


            return capValues;
        }

        /// <summary>
        /// Starts acquisition through the source's own dialog with the given settings and runs the
        /// loop as StartAcquire does. On a TWAIN exception it releases the source's resources and
        /// the filter and reports an error, without closing the session down.
        /// </summary>
        internal bool EnableImageAcquisition(ScanSettings value)
        {
            // Scan Anything
            bool rc = false;
            try
            {
                if (Source == null) return false;

                _windowHook.UseFilter = true;

                rc = Source.EnableScanSourceUI(value);
                if (rc)
                {
                    _threadRunning = true;
                    RunMessageLoop();
                }

                return rc;
            }
            catch (ExceptionTwain twainException)
            {
                Source.ReleaseTwainResources();
                ReleaseMessageFilter();
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelError, "Error disable: " + twainException.Message));

                return false;
            }
            finally
            {
                if (!rc) ReleaseMessageFilter();
            }
        }

        /// <summary>
        /// Replaces the current source with the manager's default source and returns its product
        /// name. The old source is unsubscribed and disposed first; the new one gets this manager
        /// as owner and has its errors forwarded. Settings and custom capabilities are applied only
        /// when the new identity's Id is non-zero, but the name is returned either way. A null
        /// source or any exception gives an empty string.
        /// </summary>
        internal string GetDataSources()
        {
            try
            {
                // Set the current one to zilch (to close any old)
                if (Source != null)
                {
                    Source.RemoveOnErrorHandler(InternalErrorEvent);

                    Source.Dispose();
                }


                // Get the current one, which is the zero entry...
                Source = TwainSource.EstablishDefaultSource(AppId, _windowHook);

                if (Source != null)
                {
                    Source.SetManager(this);

                    Source.AddOnErrorHandler(InternalErrorEvent);

                    // Get the info about the default...
                    if (Source.Identity.Id != 0)
                    {
                        Source.ApplyScanSettings(_scanSettings, true);

                        Settings.UpdateCustomCaps(GetCurrentTwtCapabilitiesValues(Settings.CustomCapabilities));
                    }

                    Source.Log(ErrorLevelInfo, "Product: " + Source.Identity.ProductName + " selected.");
                    return Source.Identity.ProductName;
                }
                else
                {
                    if (_onErrorEvent != null)
                        _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelWarning, "No source selected"));

                    return String.Empty;
                }
            }
            catch (Exception twainException)
            {

                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelWarning, twainException.Message));

                return String.Empty;
            }
        }

        /// <summary>
        /// Like GetDataSources, but installs the given source and returns whether that succeeded.
        /// The capability refresh runs even when ApplyScanSettings fails, and the source stays
        /// current after a false return. Passing null disposes the old source, leaves Source null
        /// and returns false.
        /// </summary>
        internal bool SetDataSource(TwainSource twainSource)
        {
            try
            {
                // Set the current one to nothing to close any other
                if (Source != null)
                {
                    Source.RemoveOnErrorHandler(InternalErrorEvent);

                    Source.Dispose();
                }

                Source = twainSource;

                if (Source != null)
                {
                    Source.SetManager(this);

                    Source.AddOnErrorHandler(InternalErrorEvent);

                    // Get the info about the default...
                    if (Source.Identity.Id != 0)
                    {
                        var success = Source.ApplyScanSettings(_scanSettings, true);

                        Settings.UpdateCustomCaps(GetCurrentTwtCapabilitiesValues(Settings.CustomCapabilities));

                        if (!success)
                        {
                            return false;
                        }
                    }

                    Source.Log(ErrorLevelInfo, "Product: " + Source.Identity.ProductName + " selected.");

                    return true;
                }

                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelWarning, "No source selected"));
            }
            catch (Exception twainException)
            {
                if (_onErrorEvent != null)
                    _onErrorEvent(this, new ErrorMessageEventArgs(ErrorLevelWarning, twainException.Message));
            }

            return false;
        }

        /// <summary>
        /// Lowers the session from its current State to the target one level at a time. Each step
        /// sends the call that leaves that level: ENDXFER from 6, RESET from 5, DISABLEDS from 4,
        /// CLOSEDS from 3, and ValidateDisable for 2. State is updated after each step even when
        /// the call fails. A target at or above the current state does nothing, and with no source
        /// the steps above 2 only update State.
        /// </summary>
        internal void CloseDownToState(TWSTATE state)
        {
            // close everything down one level at a time
            // even if we take an error in the process

            TWRC twrc;
            PendingXfers pendingXfers = null;

            // The loop makes at most two passes. The first failed call whose condition code is
            // SEQERROR restarts from state 6, so every step is sent again; once that retry is
            // used, errors are ignored. For example, going from 4 to 2 with DISABLEDS failing on
            // SEQERROR: pass one jumps back to 6, and pass two sends ENDXFER, RESET, DISABLEDS and
            // CLOSEDS and stops at 2.
            int countSafetyNet = 0;

            TWCC twcc = TWCC.SUCCESS;

            TWSTATE oldState = TWSTATE.STATE_6;

            // Get to state 2
            countSafetyNet = 2;
            oldState = State;

            bool stateSixFixApplied = false;
            try
            {
                // count should not take that many passes so this is failsafe
                while (countSafetyNet-- > 0)
                {
                    //state 6
                    if (oldState >= TWSTATE.STATE_6 && state < TWSTATE.STATE_6)
                    {
                        if (Source != null)
                        {
                            pendingXfers = new PendingXfers();
                            twrc = TwainNative.DSM_Entry(
                                Twain.UseTwain32Manager,
                                AppId, Source.Identity,
                                DG.CONTROL, DAT.PENDINGXFERS,
                                MSG.ENDXFER,
                                pendingXfers);

                            twcc = FillErrorInfo(AppId, Source.Identity);

                            // a source answering with a sequence error gets one more pass from state 6
                            if (twrc != TWRC.SUCCESS && twcc == TWCC.SEQERROR && !stateSixFixApplied)
                            {
                                stateSixFixApplied = true;
                                oldState = TWSTATE.STATE_6;
                                continue;
                            }
                        }
                        oldState = TWSTATE.STATE_5;
                        State = oldState;
                    }

                    //State 5
                    if (oldState >= TWSTATE.STATE_5 && state < TWSTATE.STATE_5)
                    {
                        if (Source != null)
                        {
                            PendingXfers pxfr = new PendingXfers();

                            twrc = TwainNative.DSM_Entry(
                                Twain.UseTwain32Manager,
                                AppId, Source.Identity,
                                DG.CONTROL, DAT.PENDINGXFERS,
                                MSG.RESET,
                                pxfr);

                            twcc = FillErrorInfo(AppId, Source.Identity);

                            if (twrc != TWRC.SUCCESS && twcc == TWCC.SEQERROR && !stateSixFixApplied)
                            {
                                stateSixFixApplied = true;
                                oldState = TWSTATE.STATE_6;
                                continue;
                            }
                        }

                        oldState = TWSTATE.STATE_4;
                        State = oldState;
                    }


                    //State 4
                    if (oldState >= TWSTATE.STATE_4 && state < TWSTATE.STATE_4)
                    {
                        // Leaving state 4 stops the message loop and turns off the filter before
                        // the source is disabled, so no further messages reach ProcessCallback
                        // during the close.
                        StopMessageLoop();
                        ReleaseMessageFilter();
                        if (Source != null)
                        {
                            ControlDS_INPUT_ENABLE userInterface = new ControlDS_INPUT_ENABLE();

                            twrc = TwainNative.DSM_Entry(
                                Twain.UseTwain32Manager,
                                AppId, Source.Identity,
                                DG.CONTROL, DAT.USERINTERFACE,
                                MSG.DISABLEDS,
                                userInterface);

                            twcc = FillErrorInfo(AppId, Source.Identity);

                            if (twrc != TWRC.SUCCESS && twcc == TWCC.SEQERROR && !stateSixFixApplied)
                            {
                                stateSixFixApplied = true;
                                oldState = TWSTATE.STATE_6;
                                continue;
                            }

                        }

                        oldState = TWSTATE.STATE_3;
                        State = oldState;
                    }


                    //State 3
                    if (oldState >= TWSTATE.STATE_3 && state < TWSTATE.STATE_3)
                    {
                        if (Source != null)
                        {
                            twrc = TwainNative.DSM_Entry(
                                Twain.UseTwain32Manager,
                                AppId, IntPtr.Zero,
                                DG.CONTROL, DAT.IDENTITY, MSG.CLOSEDS,
                                Source.Identity);

                            twcc = FillErrorInfo(AppId, Source.Identity);

                            if (twrc != TWRC.SUCCESS && twcc == TWCC.SEQERROR && !stateSixFixApplied)
                            {
                                stateSixFixApplied = true;
                                oldState = TWSTATE.STATE_6;
                                continue;
                            }
                        }
                        oldState = TWSTATE.STATE_2;
                        State = oldState;
                    }

                    // Targets of 2 or higher stop here; only a target of 1 goes on to close the
                    // manager itself.
                    if (oldState < TWSTATE.STATE_2 || state >= TWSTATE.STATE_2)
                    {
                        break;
                    }

                    // State 2
                    IntPtr hParent = _windowHook.WindowHandle;
                    // ValidateDisable sends CLOSEDSM, and the status is then read with a null
                    // source identity, which asks the manager for its own condition code. Unless
                    // that is the first SEQERROR, State becomes 1 even when ValidateDisable
                    // returned false.
                    bool state2 = ValidateDisable();
                    twcc = FillErrorInfo(AppId, null);

                    if (!state2 && twcc == TWCC.SEQERROR && !stateSixFixApplied)
                    {
                        stateSixFixApplied = true;
                        oldState = TWSTATE.STATE_6;
                    }
                    else
                    {
                        oldState = TWSTATE.STATE_1;
                        State = oldState;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Source.Log(ErrorLevelWarning, "Error closing state back: " + e.Message);
            }
        }

        /// <summary>
        /// Reads the last condition code with a STATUS GET. Passing a source identity asks that
        /// source, while null asks the manager.
        /// </summary>
        internal static TWCC FillErrorInfo(Identity appId, Identity sourceId)
        {
            TwainStatus status = new TwainStatus();

            TwainNative.DSM_StatusEntry(
                Twain.UseTwain32Manager,
                appId, sourceId, DG.CONTROL, DAT.STATUS, MSG.GET,
                status);

            return status.ConditionCode;
        }

        #region Utility

        /// <summary>
        /// Get the twain version.
        /// </summary>
        /// <returns></returns>
        internal static Version GetTwainVersionInfo()
        {
            return new Version(((AssemblyFileVersionAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version);
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Clean up aquisition resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, the session is first closed down to state 1. The module handle is
        /// then freed and zeroed whether or not disposing is set, so IsTwainInitialized reads false
        /// afterward.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseDownToState(TWSTATE.STATE_1);
            }
            if (_twainModuleHandle != IntPtr.Zero)
            {
                NativeMethods.FreeLibrary(_twainModuleHandle);

                _twainModuleHandle = IntPtr.Zero;
            }
        }
        #endregion

        #region Calls of the Twain scan manager

        // Twain (the public scan manager) names the members above in its own words.

        internal static Identity WndMessageRecipient
        {
            // Returns the shared static identity, not the per-instance AppId set by Initialize.
            get { return DefaultAppId; }
        }

        internal bool IsReady()
        {
            return IsTwainInitialized;
        }

        internal TWSTATE GetState()
        {
            return State;
        }

        internal void SetState(TWSTATE state)
        {
            // Only lowers the state, because CloseDownToState does nothing for a target at or
            // above the current one.
            CloseDownToState(state);
        }

        internal bool OpenSourceManager()
        {
            return ValidateCurrentIdentity();
        }

        internal Identity GetApplicationIdentity()
        {
            return AppId;
        }

        /// <summary>
        /// The window the sources are given as parent (the third argument of TwainSource's factories).
        /// </summary>
        internal IWindowsMessageHook GetEntryPoint()
        {
            return WindowHook;
        }

        internal TwainSource GetCurrentSource()
        {
            return Source;
        }

        internal bool LoadSource(TwainSource source)
        {
            return SetDataSource(source);
        }

        internal bool OpenSource()
        {
            return Source != null && Source.OpenSource();
        }

        internal bool EnableSource(bool isBlocking)
        {
            return StartAcquire(isBlocking);
        }

        internal bool EnableSourceUIOnly(bool isBlocking)
        {
            return ShowSourceSettings(isBlocking);
        }

        internal bool Acquire(ScanSettings settings)
        {
            // Storing through CurrentScanSettings also pushes the settings to an attached source
            // before StartAcquire enables it with them.
            CurrentScanSettings = settings;
            return StartAcquire(settings.ShowUi);
        }

        /// <summary>
        /// The source manager's selection dialog; the chosen source becomes current.
        /// </summary>
        internal string ShowSourceSelector()
        {
            // Shows the manager's selection dialog with the hook as parent and passes the chosen
            // source to SetDataSource. Its product name is returned only when that reports
            // success; otherwise an empty string is returned.
            TwainSource source = TwainSource.OpenUserSelected(AppId, _windowHook);
            if (source != null && SetDataSource(source))
                return source.Identity.ProductName;
            return string.Empty;
        }

        internal void SetSettings(ScanSettings settings)
        {
            CurrentScanSettings = settings;
        }

        internal CapabilityValues ManageCapabilities(CapabilityValues capability)
        {
            return GetCurrentTwtCapabilitiesValues(capability);
        }

        internal List<CapabilityValues> ManageCapabilities(List<CapabilityValues> capability)
        {
            return GetCurrentTwtCapabilitiesValues(capability);
        }

        internal List<CapabilityValues> ProcessCapabilities(List<CapabilityValues> capability, CAPMSG capMsg)
        {
            return GetCurrentTwtCapabilitiesValues(capability, capMsg);
        }

        internal static TWCC ReturnStatusFromDS(Identity appId, Identity sourceId)
        {
            return FillErrorInfo(appId, sourceId);
        }

        /// <summary>
        /// Each overload picks its target list by the handler's delegate type.
        /// CloseRequestedHandler and DataSourceEventHandler share a signature, as do
        /// DeviceEventHandler and TransferReadyHandler, so a lambda passed directly is ambiguous
        /// and needs an explicit delegate type.
        /// </summary>
        internal void AddHandler(EventHandler<ScanningCompleteEventArgs> handler) { AddOnScanningCompleteHandler(handler); }
        internal void AddHandler(EventHandler<NativeScanFinishedEventArgs> handler) { AddOnNativeScanFinishedHandler(handler); }
        internal void AddHandler(EventHandler<FileScanFinishedEventArgs> handler) { AddOnFileScanFinishedHandler(handler); }
        internal void AddHandler(EventHandler<ErrorMessageEventArgs> handler) { AddOnErrorHandler(handler); }
        internal void AddHandler(CloseRequestedHandler handler) { OnXferDone += handler; }
        internal void AddHandler(TransferReadyHandler handler) { OnStateChange += handler; }
        internal void AddHandler(DataSourceEventHandler handler) { OnTWAINMessage += handler; }
        internal void AddHandler(DeviceEventHandler handler) { OnAcquireError += handler; }
        internal void RemoveHandler(EventHandler<ScanningCompleteEventArgs> handler) { RemoveOnScanningCompleteHandler(handler); }
        internal void RemoveHandler(EventHandler<NativeScanFinishedEventArgs> handler) { RemoveOnNativeScanFinishedHandler(handler); }
        internal void RemoveHandler(EventHandler<FileScanFinishedEventArgs> handler) { RemoveOnFileScanFinishedHandler(handler); }
        internal void RemoveHandler(EventHandler<ErrorMessageEventArgs> handler) { RemoveOnErrorHandler(handler); }
        internal void RemoveHandler(CloseRequestedHandler handler) { OnXferDone -= handler; }
        internal void RemoveHandler(TransferReadyHandler handler) { OnStateChange -= handler; }
        internal void RemoveHandler(DataSourceEventHandler handler) { OnTWAINMessage -= handler; }
        internal void RemoveHandler(DeviceEventHandler handler) { OnAcquireError -= handler; }

        #endregion

        #region delegates

        /// <summary>
        /// Separate delegate types with matching signatures tie each AddHandler and RemoveHandler
        /// overload to one event.
        /// </summary>
        public delegate void CloseRequestedHandler(object sender, MSG message);
        public delegate void DataSourceEventHandler(object sender, MSG message);
        public delegate void DeviceEventHandler(object sender);
        internal delegate void TransferReadyHandler(object sender);

        #endregion
    }
}
