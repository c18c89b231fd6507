/*
 * Wraps a WIA scanning component as an IScanManager that checks its caller, starts the Windows
 * service it depends on, and relays the component's events under its own sender. The constructor
 * rejects callers whose public key token differs from this assembly's. Initialize must come first:
 * it checks the service, which sets the availability flag, and creates the inner component that
 * the property getters, Acquire and SelectSource need. The inner component's callbacks are
 * forwarded through private relay handlers to the public events with this object as sender.
 * Dispose unhooks the relays and drops the inner component, after which those members act as if
 * never initialized.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using CyraNia.Utilities.ServiceController;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// Image acquisition through WIA.
    /// </summary>
    public class WIAquisition: IScanManager, IDisposable
    {
        /// <summary>
        /// Created only by Initialize and set back to null by Dispose; every member that reaches
        /// the device checks it for null first.
        /// </summary>
        private WIAquiNet _wiaquinet = null;

        /// <summary>
        /// Cast to WIAScanSettings wherever it is assigned, so passing any other IScanSettings
        /// implementation throws InvalidCastException.
        /// </summary>
        private WIAScanSettings _profile = null;
        /// <summary>
        /// Set only by CheckWiaService; stays false until Initialize runs, which blocks Acquire,
        /// both SelectSource overloads and IsDuplexEnabled.
        /// </summary>
        private bool _IsAvailable = false;

        /// <summary>
        /// Private delegate fields behind the public events declared further down; the relay
        /// handlers invoke them with this object as sender.
        /// </summary>
        event EventHandler<ScanningCompleteEventArgs> ScanningCompleteEvent;
        event EventHandler<NativeScanFinishedEventArgs> NativeScanFinishedEvent;
        event EventHandler<FileScanFinishedEventArgs> FileScanFinishedEvent;
        event EventHandler<ErrorMessageEventArgs> ErrorMessageRaisedEvent;
        event TransferMessageStartedHandler TransferMessageStartedEvent;
        event CloseMessageRequestedHandler CloseMessageRequestedEvent;


        private string baseServiceName = "WiaServiceIC";

        /// <summary>
        /// Initializes a new instance of the WIAquisition class.
        /// </summary>
        public WIAquisition()
        {
            try
            {
                // GetCallingAssembly is read inside the constructor, so it names the assembly that
                // executed new WIAquisition().
                Assembly asmToCheck = Assembly.GetCallingAssembly(); 
                // The catch below also catches this throw, so a failed check and an error during
                // the check surface as the same exception.
                if(!SharedVerification(asmToCheck))
                    throw new Exception(CyraNia.Utilities.InternalException.ExceptionType.CAN_NOT_GET_PUBLIC_KEY.ToString());
            }
            catch
            {
                throw new Exception(CyraNia.Utilities.InternalException.ExceptionType.CAN_NOT_GET_PUBLIC_KEY.ToString());
            }
        }

        #region IScanManager Members

        /// <summary>
        /// Prepares the WIA environment. Call this function before any other
        /// scanning function, because it prepares the environment for all of the other functions.
        /// </summary>
        /// <param name="Settings">Scan settings to use.</param>
        public void Initialize(IScanSettings Settings)
        {
            // Each public event gets an empty handler so its backing field is non-null before
            // CheckWiaService can raise ErrorMessageRaised.
            ScanningComplete += delegate(object s, ScanningCompleteEventArgs arg) { };
            NativeScanFinished += delegate(object s, NativeScanFinishedEventArgs arg) { };
            FileScanFinished += delegate(object s, FileScanFinishedEventArgs arg) { };
            ErrorMessageRaised += delegate(object s, ErrorMessageEventArgs arg) { };
            // Runs before the inner component exists, so a service failure is reported only
            // through ErrorMessageRaised and leaves _IsAvailable false, even though the component
            // is still created and wired below.
            CheckWiaService(); 

            _profile = (WIAScanSettings)Settings;
            _wiaquinet = new WIAquiNet(_profile);
            _wiaquinet.AddScanningCompleteListner(new EventHandler<ScanningCompleteEventArgs>(_wiaquinet_ScanningComplete));
            _wiaquinet.AddNativeScanFinishedListner(new EventHandler<NativeScanFinishedEventArgs>(_wiaquinet_NativeScanFinished));
            _wiaquinet.AddScanningCompleteListner(new EventHandler<FileScanFinishedEventArgs>(_wiaquinet_ScanningComplete));
            _wiaquinet.AddErrorMessageListner(new EventHandler<ErrorMessageEventArgs>(_wiaquinet_ErrorMessageRaised));
            _wiaquinet.AddMessageStartedListner(new WIAquiNet.MessageStartedHandler(OnTransferMessageStarted));
            _wiaquinet.AddCloseMessageListner(new WIAquiNet.CloseMessageHandler(_wiaquinet_CloseMessageRequested));
        }

        /// <summary>
        /// Compares the public key token text in the two assemblies' full names and returns false
        /// instead of throwing on any error.
        /// </summary>
        private bool SharedVerification(Assembly asmToCheck)
        {
            try
            {
                string sourceAsm = asmToCheck.FullName;
                string wiacomponent_asm = System.Reflection.Assembly.GetExecutingAssembly().FullName;

                int firstOpenindex = wiacomponent_asm.LastIndexOf("PublicKeyToken=");
                int SecondOpenindex = sourceAsm.LastIndexOf("PublicKeyToken=");
                // 31 characters is the 15-character "PublicKeyToken=" prefix plus a 16-hex-digit
                // token; an unsigned name ends in "PublicKeyToken=null", which is shorter, so
                // Substring throws and the catch returns false.
                string publickey_firstPart = wiacomponent_asm.Substring(firstOpenindex, 31);
                string publickey_SecondPart =  sourceAsm.Substring(SecondOpenindex, 31);

                return publickey_firstPart.Equals(publickey_SecondPart);
            }
            catch
            {
                return false;
            }
        }

        private void _wiaquinet_CloseMessageRequested(object sender)
        {
            if (CloseMessageRequestedEvent != null)
                CloseMessageRequestedEvent(this, null);
        }

        private void OnTransferMessageStarted(object sender)
        {
            if (TransferMessageStartedEvent != null)
                TransferMessageStartedEvent(this);
        }

        private void _wiaquinet_ErrorMessageRaised(object sender, ErrorMessageEventArgs e)
        {
            if (ErrorMessageRaisedEvent != null)
                ErrorMessageRaisedEvent(this, e);
        }

        private void _wiaquinet_ScanningComplete(object sender, FileScanFinishedEventArgs e)
        {
            if (FileScanFinishedEvent != null)
                FileScanFinishedEvent(this, e);
        }

        private void _wiaquinet_NativeScanFinished(object sender, NativeScanFinishedEventArgs e)
        {
            if (NativeScanFinishedEvent != null)
                NativeScanFinishedEvent(this, e);
        }

        private void _wiaquinet_ScanningComplete(object sender, ScanningCompleteEventArgs e)
        {
            if (ScanningCompleteEvent != null)
                ScanningCompleteEvent(this, e);
        }

        public event EventHandler<ScanningCompleteEventArgs> ScanningComplete
        {
            add
            {
                ScanningCompleteEvent += value;

            }
            remove
            {
                ScanningCompleteEvent -= value;

            }
        }

        public event EventHandler<NativeScanFinishedEventArgs> NativeScanFinished
        {
            add
            {
                NativeScanFinishedEvent += value;
            }
            remove
            {
                NativeScanFinishedEvent -= value;
            }


        }

        public event EventHandler<FileScanFinishedEventArgs> FileScanFinished
        {
            add
            {
                FileScanFinishedEvent += value;
            }
            remove
            {
                FileScanFinishedEvent -= value;
            }
        }


        public event EventHandler<ErrorMessageEventArgs> ErrorMessageRaised
        {
            add
            {
                ErrorMessageRaisedEvent += value;
            }
            remove
            {
                ErrorMessageRaisedEvent -= value;
            }
        }

        public event TransferMessageStartedHandler TransferMessageStarted
        {
            add
            {
                TransferMessageStartedEvent += value;
            }
            remove
            {
                TransferMessageStartedEvent -= value;
            }
        }

        public event CloseMessageRequestedHandler CloseMessageRequested
        {
            add
            {
                CloseMessageRequestedEvent += value;
            }
            remove
            {
                CloseMessageRequestedEvent -= value;
            }
        }


        /// <summary>
        /// Empty when Initialize has not run or after Dispose; the using block disposes the default
        /// source once its name has been read.
        /// </summary>
        public string DefaultSourceName
        {
            get
            {
                if (_wiaquinet != null)
                {
                    using (WIASource source = WIASource.GetDefaultSource())
                    {
                        return source.Name;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns an empty list when not initialized; each source is disposed right after its name
        /// is copied, so only the strings survive.
        /// </summary>
        public System.Collections.ArrayList SourceNames
        {
            get
            {
                ArrayList result = new ArrayList();
                if (_wiaquinet != null)
                {
                    foreach (WIASource source in WIASource.GetSources())
                    {
                        result.Add(source.Name);
                        source.Dispose();
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The scan settings profile currently used for acquisition.
        /// </summary>
        public IScanSettings ActiveProfile
        {
            get { return _profile; }
            // Also pushes the profile to the inner component when it exists; before Initialize the
            // value is only stored and used once Initialize creates the component.
            set
            {
                _profile = (WIAScanSettings)value;
                if (_wiaquinet != null)
                {
                    _wiaquinet.ScanningProfile = _profile;
                }
            }
        }

        /// <summary>
        /// The DuplexEnanbled would be false unless returned value of isDuplexEnabled() is true 
        /// and user requirement settings is made.
        /// </summary>
        public bool IsDuplexEnabled
        {
            // False when the service was not running at Initialize, before Initialize, after
            // Dispose, or when the component has no user settings.
            get
            {
                if (_IsAvailable)
                {
                    if ((_wiaquinet != null) && (this._wiaquinet.UserScanningSettings != null))
                    {
                        return (_wiaquinet.UserScanningSettings.isDuplexEnabled());
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Makes sure the WIA service is enabled and running.
        /// </summary>
        private void CheckWiaService()
        {

            // The steps run in order: enable a disabled service, start a stopped one, resume a
            // paused one; only if it then reports running does the method return with _IsAvailable
            // true.
            try
            {
                WSMonitor wsMonitor = new WSMonitor(baseServiceName);
                if (wsMonitor != null)
                {
                    if (wsMonitor.IsDisabled)
                        wsMonitor.Enable();
                    if (wsMonitor.IsStopped)
                        wsMonitor.Start();
                    if (wsMonitor.IsPaused)
                        wsMonitor.Resume();
                    if (wsMonitor.IsRunning)
                    {
                        _IsAvailable = true;
                        return;
                    }
                }
            }

            catch (Exception exc)
            {
                // Any exception from the monitor is reported as WIA_OTHER_ERROR, and control falls
                // through to mark the service unavailable.
                if (ErrorMessageRaisedEvent != null)
                    ErrorMessageRaisedEvent(this, new ErrorMessageEventArgs(ErrInfo.WIA_OTHER_ERROR, exc.Message));

            }
            _IsAvailable = false;

        }

        /// <summary>
        /// Starts the scanning with the given settings.
        /// </summary>
        public bool Acquire(IScanSettings settings)
        {
            // The availability flag is the one recorded at Initialize; the service is not
            // rechecked here.
            if (_IsAvailable)
            {
                // The new settings replace the stored profile before acquisition, so ActiveProfile
                // afterwards returns them.
                _profile = (WIAScanSettings)settings;
                if (_wiaquinet != null)
                    return (_wiaquinet.Acquire(_profile));
            }
            else
            {
                if (ErrorMessageRaisedEvent != null)
                    ErrorMessageRaisedEvent(this, new ErrorMessageEventArgs(ErrInfo.WIA_SERVICE_IS_NOT_RUNNING, "Service " + baseServiceName + " is not running or Paused."));
            }
            // Also reached with no error event when the service is available but Initialize never
            // ran or Dispose already ran.
            return (false);
        }

        /// <summary>
        /// Displays a "Select Source" dialog box and sets the source the user selects.
        /// </summary>
        /// <returns>Source device name</returns>
        public string SelectSource()
        {
            if (_IsAvailable)
            {
                if (_wiaquinet != null)
                {
                    string sourceName = this._wiaquinet.SelectSource();
                    // Compares the chosen name with the static CurrentDeviceID; on a change, the
                    // stored profile's scan properties are reset.
                    if (WIAScanSettings.CurrentDeviceID != sourceName)
                    {
                        if (_profile != null)
                            _profile.ResetScanProperty();
                    }

                    return sourceName;
                }
            }
            else
            {
                if (ErrorMessageRaisedEvent != null)
                    ErrorMessageRaisedEvent(this, new ErrorMessageEventArgs(ErrInfo.WIA_SERVICE_IS_NOT_RUNNING, "Service " + baseServiceName + " is not running or Paused."));
            }
            // Returned both when the service is unavailable, after an error event, and silently
            // when there is no inner component.
            return string.Empty;
        }

        /// <summary>
        /// Directly sets the WIA source without displaying UI.
        /// </summary>
        /// <param name="SourceName">WIA source name which can be retrived from SourceNames</param>
        /// <returns>True: success, False: source is not available.</returns>
        public bool SelectSource(string SourceName)
        {
            if (_IsAvailable)
            {
                // A null or empty name, or no inner component, returns false without raising an
                // error event.
                if ((_wiaquinet != null) && (!string.IsNullOrEmpty(SourceName)))
                {
                    //Reset scan properties as device has been changed. 
                    if ((WIAScanSettings.CurrentDeviceID != SourceName) && (_profile != null))
                    {
                        _profile.ResetScanProperty();
                    }

                    // Properties are reset before switching, so the profile no longer carries
                    // values from the previous device.
                    WIASource source = WIASource.GetSource(SourceName);
                    _wiaquinet.SetSource(source);
                    // True once SetSource returns; nothing here inspects what GetSource returned.
                    return true;
                }
            }
            else
            {
                if (ErrorMessageRaisedEvent != null)
                    ErrorMessageRaisedEvent(this, new ErrorMessageEventArgs(ErrInfo.WIA_SERVICE_IS_NOT_RUNNING, "Service " + baseServiceName + " is not running or Paused."));
            }
            return false;
        }


        /// <summary>
        /// Close Data source Manager.
        /// </summary>
        public void CloseDSM()
        {

        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Suppressing finalization is harmless here because the class defines no finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // We own the object; we'll allow the garbage collector to find
            // us when there aren't any more references to it...

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released; a second Dispose finds _wiaquinet null and
        /// does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Did the object disposition really occur?
            if (disposing && _wiaquinet != null)
            {
                this._wiaquinet.Dispose();
                // Each removal builds a new delegate, which still matches the registered one
                // because .NET delegate equality compares target and method.
                this._wiaquinet.RemoveScanningCompleteListner(new EventHandler<ScanningCompleteEventArgs>(_wiaquinet_ScanningComplete));
                this._wiaquinet.RemoveNativeScanFinishedListner(new EventHandler<NativeScanFinishedEventArgs>(_wiaquinet_NativeScanFinished));
                this._wiaquinet.RemoveScanningCompleteListner(new EventHandler<FileScanFinishedEventArgs>(_wiaquinet_ScanningComplete));
                this._wiaquinet.RemoveErrorMessageListner(new EventHandler<ErrorMessageEventArgs>(_wiaquinet_ErrorMessageRaised));
                // Clearing the field makes DefaultSourceName, SourceNames, Acquire and
                // SelectSource behave as before Initialize.
                _wiaquinet = null;

            }
        }
        #endregion
    }
}
