using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CyraNia.Shared.ImgScan;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// Interface for scan manager support.
    /// </summary>
    public class Twain : IScanManager, IDisposable
    {
        #region events

        private EventHandler<ScanningCompleteEventArgs> scanningComplete;
        /// <summary>
        /// Event is raised when scanning is complete.
        /// </summary>
        public event EventHandler<ScanningCompleteEventArgs> ScanningComplete
        {
            // Lock-free subscribe: read the current list, build a new combined delegate, and store
            // it only if the field still holds what was read. If another thread changed it in
            // between, CompareExchange returns a different instance and the loop retries, so no
            // concurrent add or remove is lost. The same pattern is used by every accessor below.
            add
            {
                EventHandler<ScanningCompleteEventArgs> _value;
                EventHandler<ScanningCompleteEventArgs> _src;
                do
                {
                    _src = scanningComplete;
                    _value = _src + value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<ScanningCompleteEventArgs>>(ref scanningComplete, _value, _src) != _src);
            }
            // Removing a handler that was never added gives back the same list, so the swap
            // succeeds with no change. Removing the last handler leaves the field null.
            remove
            {
                EventHandler<ScanningCompleteEventArgs> _value;
                EventHandler<ScanningCompleteEventArgs> _src;
                do
                {
                    _src = scanningComplete;
                    _value = _src - value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<ScanningCompleteEventArgs>>(ref scanningComplete, _value, _src) != _src);
            }
        }

        private EventHandler<NativeScanFinishedEventArgs> nativeScanCompleted;
        /// <summary>
        /// An event raised when a native scan has completed.
        /// </summary>
        public event EventHandler<NativeScanFinishedEventArgs> NativeScanFinished
        {
            add
            {
                EventHandler<NativeScanFinishedEventArgs> _value;
                EventHandler<NativeScanFinishedEventArgs> _src;
                do
                {
                    _src = nativeScanCompleted;
                    _value = _src + value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<NativeScanFinishedEventArgs>>(ref nativeScanCompleted, _value, _src) != _src);
            }
            remove
            {
                EventHandler<NativeScanFinishedEventArgs> _value;
                EventHandler<NativeScanFinishedEventArgs> _src;
                do
                {
                    _src = nativeScanCompleted;
                    _value = _src - value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<NativeScanFinishedEventArgs>>(ref nativeScanCompleted, _value, _src) != _src);
            }
        }

        private EventHandler<FileScanFinishedEventArgs> fileScanCompleted;
        /// <summary>
        /// An event raised when a filescan has completed.
        /// </summary>
        public event EventHandler<FileScanFinishedEventArgs> FileScanFinished
        {
            add
            {
                EventHandler<FileScanFinishedEventArgs> _value;
                EventHandler<FileScanFinishedEventArgs> _src;
                do
                {
                    _src = fileScanCompleted;
                    _value = _src + value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<FileScanFinishedEventArgs>>(ref fileScanCompleted, _value, _src) != _src);
            }
            remove
            {
                EventHandler<FileScanFinishedEventArgs> _value;
                EventHandler<FileScanFinishedEventArgs> _src;
                do
                {
                    _src = fileScanCompleted;
                    _value = _src - value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<FileScanFinishedEventArgs>>(ref fileScanCompleted, _value, _src) != _src);
            }
        }

        private EventHandler<ErrorMessageEventArgs> errorMessageRaised;
        /// <summary>
        /// An event raised when an error message is reported.
        /// </summary>
        public event EventHandler<ErrorMessageEventArgs> ErrorMessageRaised
        {
            add
            {
                EventHandler<ErrorMessageEventArgs> _value;
                EventHandler<ErrorMessageEventArgs> _src;
                do
                {
                    _src = errorMessageRaised;
                    _value = _src + value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<ErrorMessageEventArgs>>(ref errorMessageRaised, _value, _src) != _src);
            }
            remove
            {
                EventHandler<ErrorMessageEventArgs> _value;
                EventHandler<ErrorMessageEventArgs> _src;
                do
                {
                    _src = errorMessageRaised;
                    _value = _src - value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<ErrorMessageEventArgs>>(ref errorMessageRaised, _value, _src) != _src);
            }
        }

        private TransferMessageStartedHandler twainTransferMessageStarted;
        /// <summary>
        /// An event raised when a MSG.XFERREADY has been received in the DS processing
        /// loop. This event may be useful when applications want a message that it is
        /// safe to allow TWAIN to run's it's Twain transfer loop.
        /// </summary>
        public event TransferMessageStartedHandler TransferMessageStarted
        {
            add
            {
                TransferMessageStartedHandler _value;
                TransferMessageStartedHandler _src;
                do
                {
                    _src = twainTransferMessageStarted;
                    _value = _src + value;
                }
                while (System.Threading.Interlocked.CompareExchange<TransferMessageStartedHandler>(ref twainTransferMessageStarted, _value, _src) != _src);
            }
            remove
            {
                TransferMessageStartedHandler _value;
                TransferMessageStartedHandler _src;
                do
                {
                    _src = twainTransferMessageStarted;
                    _value = _src - value;
                }
                while (System.Threading.Interlocked.CompareExchange<TransferMessageStartedHandler>(ref twainTransferMessageStarted, _value, _src) != _src);
            }
        }

        private CloseMessageRequestedHandler twainCloseMessageRequested;
        /// <summary>
        /// An event raised when a MSG.NULL has been received in the DS processing
        /// loop. This event may be useful when applications want a chance to clean up after TWAIN has finished processing ScanEngine requests.
        /// </summary>
        public event CloseMessageRequestedHandler CloseMessageRequested
        {
            add
            {
                CloseMessageRequestedHandler _value;
                CloseMessageRequestedHandler _src;
                do
                {
                    _src = twainCloseMessageRequested;
                    _value = _src + value;
                }
                while (System.Threading.Interlocked.CompareExchange<CloseMessageRequestedHandler>(ref twainCloseMessageRequested, _value, _src) != _src);
            }
            remove
            {
                CloseMessageRequestedHandler _value;
                CloseMessageRequestedHandler _src;
                do
                {
                    _src = twainCloseMessageRequested;
                    _value = _src - value;
                }
                while (System.Threading.Interlocked.CompareExchange<CloseMessageRequestedHandler>(ref twainCloseMessageRequested, _value, _src) != _src);
            }
        }

        private DeviceMessageRequestedHandler twainDeviceMessageRequested;
        /// <summary>
        /// An event raised when a MSG.DEVICEEVENT has been received in the DS processing
        /// loop.
        /// </summary>
        public event DeviceMessageRequestedHandler DeviceMessageRequested
        {
            add
            {
                DeviceMessageRequestedHandler _value;
                DeviceMessageRequestedHandler _src;
                do
                {
                    _src = twainDeviceMessageRequested;
                    _value = _src + value;
                }
                while (System.Threading.Interlocked.CompareExchange<DeviceMessageRequestedHandler>(ref twainDeviceMessageRequested, _value, _src) != _src);
            }
            remove
            {
                DeviceMessageRequestedHandler _value;
                DeviceMessageRequestedHandler _src;
                do
                {
                    _src = twainDeviceMessageRequested;
                    _value = _src - value;
                }
                while (System.Threading.Interlocked.CompareExchange<DeviceMessageRequestedHandler>(ref twainDeviceMessageRequested, _value, _src) != _src);
            }
        }

        private DataSourceEventRaisedHandler dataSourceEventRaised;
        /// <summary>
        /// Raised when a data source event is obtained from a source (i.e. DsEvent).
        /// </summary>
        public event DataSourceEventRaisedHandler DataSourceEventRaised
        {
            add
            {
                DataSourceEventRaisedHandler _value;
                DataSourceEventRaisedHandler _src;
                do
                {
                    _src = dataSourceEventRaised;
                    _value = _src + value;
                }
                while (System.Threading.Interlocked.CompareExchange<DataSourceEventRaisedHandler>(ref dataSourceEventRaised, _value, _src) != _src);
            }
            remove
            {
                DataSourceEventRaisedHandler _value;
                DataSourceEventRaisedHandler _src;
                do
                {
                    _src = dataSourceEventRaised;
                    _value = _src - value;
                }
                while (System.Threading.Interlocked.CompareExchange<DataSourceEventRaisedHandler>(ref dataSourceEventRaised, _value, _src) != _src);
            }
        }

        #endregion

        private TwainManager m_Manager;
        private ScanSettings m_Settings;

        /// <summary>
        /// Constructor for a standard ScanEngine manager.
        /// </summary>
        public Twain()
        {
            Assembly m_Assembly = null;
            try
            {
                // Retrieve the assembly that is calling into this manager.
                // Only callers signed with the same key may use it.
                Assembly asm = Assembly.GetCallingAssembly();
                if (asm != null)
                {
                    m_Assembly = asm;
                }

                // A null calling assembly leaves m_Assembly null, which HasMatchingPublicKey
                // reports as false, so this throws.
                if (!HasMatchingPublicKey(m_Assembly))
                {
                    throw new Exception(StringTable.Get(-603996050));
                }

                // IntPtr.Size is 8 in a 64-bit process. The field is static, so this changes the
                // value seen by every instance and by UseTwain32Manager.
                if (IntPtr.Size > 4)
                {
                    use64bit = false;
                }
            }
            catch
            {
                // Every failure in the try, including the mismatch thrown above, is replaced by
                // one exception with the same message. The original exception is not kept as the
                // inner exception.
                throw new Exception(StringTable.Get(-603996050));
            }
        }

        /// <summary>
        /// Shared by all instances. It stays true in a 32-bit process unless it is assigned through
        /// UseTwain32Manager.
        /// </summary>
        private static bool use64bit = true;
        
        #region scan interface code
        /// <summary>
        /// Initialize a scan manager with given scan settings.
        /// </summary>
        /// <param name="Settings">Scan Settings</param> 
        public void Initialize(IScanSettings Settings)
        {
            // initialize events here, simplifies code
            this.ScanningComplete += (sender, e) => { };
            // Together with the ScanningComplete line above, these no-op handlers make the four
            // delegate fields non-null after Initialize, so their null checks always pass from
            // then on. The three TWAIN message events and DataSourceEventRaised get no such
            // default.
            this.NativeScanFinished += (sender, e) => { };
            this.FileScanFinished += (sender, e) => { };
            this.ErrorMessageRaised += (sender, e) => { };

            // set the scanning settings
            this.m_Settings = Settings as ScanSettings;

            // callbk to get scanning events
            m_Manager = new TwainManager();
            m_Manager.AddHandler(new EventHandler<ScanningCompleteEventArgs>(this.OnScanningComplete));
            m_Manager.AddHandler(new EventHandler<NativeScanFinishedEventArgs>(this.OnNativeScanFinished));
            m_Manager.AddHandler(new EventHandler<FileScanFinishedEventArgs>(this.OnFileScanFinished));
            m_Manager.AddHandler(new EventHandler<ErrorMessageEventArgs>(this.OnErrorMessageRaised));
            m_Manager.AddHandler(new TwainManager.CloseRequestedHandler(this.OnCloseMessageRequested));
            m_Manager.AddHandler(new TwainManager.TransferReadyHandler(this.OnTransferMessageStarted));
            m_Manager.AddHandler(new TwainManager.DataSourceEventHandler(this.OnDataSourceEventRaised));
            m_Manager.AddHandler(new TwainManager.DeviceEventHandler(this.onDeviceMessageRequested));
            // m_Settings is null here when the argument is not a ScanSettings, because the as cast
            // does not throw.
            m_Manager.Initialize(m_Settings, CyraNia.ScanEngine.TwainManager.WndMessageRecipient);
        }
        #endregion
        /// <summary>
        /// Compares a 31-character window of the caller's FullName with the same window of this
        /// assembly's FullName. Each window starts at the last occurrence of a marker string taken
        /// from StringTable. Text outside the windows does not affect the result.
        /// </summary>
        private bool HasMatchingPublicKey(System.Reflection.Assembly assembly)
        {
            try
            {
                string callerName = assembly.FullName;
                string fullName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                // If either name lacks the marker, LastIndexOf gives -1 and Substring throws. The
                // catch turns that into false.
                int num = fullName.LastIndexOf(StringTable.Get(-603996045));
                int num2 = callerName.LastIndexOf(StringTable.Get(-603996045));
                // The two windows may start at different offsets, for example characters 40–70 of
                // one name and 52–82 of the other. A name with fewer than 31 characters after its
                // marker also throws and so yields false.
                return
                    fullName.Substring(num, 31).Equals(callerName.Substring(num2, 31));
            }
            catch
            {
                // A null assembly also ends here, through the NullReferenceException on FullName.
                return false;
            }
        }

        /// <summary>
        /// Protected event handler for data source events
        /// </summary>
        private void OnDataSourceEventRaised(object sender, MSG m)
        {
            if (dataSourceEventRaised != null)
            {
                // Every forwarding handler passes this as the sender, so subscribers never see the
                // TwainManager instance.
                this.dataSourceEventRaised(this, m);
            }
        }


        #region utility code

        /// <summary>
        /// Protected event handler for windows device messaging
        /// </summary>
        private void onDeviceMessageRequested(object sender)
        {
            if (twainDeviceMessageRequested != null)
            {
                this.twainDeviceMessageRequested(this);
            }
        }

        /// <summary>
        /// Protected event handler for windows close messaging
        /// </summary>
        private void OnCloseMessageRequested(object sender, MSG m)
        {
            if (twainCloseMessageRequested != null)
            {
                this.twainCloseMessageRequested(this, m);
            }
        }

        /// <summary>
        /// Protected event handler for windows transfer messaging
        /// </summary>
        private void OnTransferMessageStarted(object sender)
        {
            if (twainTransferMessageStarted != null)
            {
                this.twainTransferMessageStarted(this);
            }
        }

        /// <summary>
        /// Protected event handler for error messaging
        /// </summary>
        private void OnErrorMessageRaised(object sender, ErrorMessageEventArgs m)
        {
            if (errorMessageRaised != null)
            {    
                this.errorMessageRaised(this, m);
            }
        }

        /// <summary>
        /// Protected event handler for filescan finished
        /// </summary>
        private void OnFileScanFinished(object sender, FileScanFinishedEventArgs m)
        {
            if (fileScanCompleted != null)
            {
                this.fileScanCompleted(this, m);
            }
        }

        /// <summary>
        /// Protected event handler for nativescan finished
        /// </summary>
        private void OnNativeScanFinished(object sender, NativeScanFinishedEventArgs m)
        {
            if (nativeScanCompleted != null)
            {
                this.nativeScanCompleted(this, m);
            }
        }

        /// <summary>
        /// Protected event handler for scanning complete
        /// </summary>
        private void OnScanningComplete(object sender, ScanningCompleteEventArgs m)
        {
            if (scanningComplete != null)
            {
                this.scanningComplete(this, m);
            }
        }

        #endregion

        /// <summary>
        /// Indicates if the Twain32.DLL file should be used with a given
        /// saved reference to the Twain Source manager. Set to true to use
        /// the Twain32 manager for the current Twain scans.
        /// </summary>
        public static bool UseTwain32Manager
        {
            get
            {
                // Returns the static use64bit field. The constructor sets it to false in a 64-bit
                // process.
                return use64bit;
            }
            set
            {
                use64bit = value;
            }
        }

        /// <summary>
        /// Gets the default data source name.
        /// </summary>
        public string DefaultSourceName
        {
            get
            {
                string sourceName = string.Empty;

                // select the TWAIN Source
                if (m_Manager != null && m_Manager.GetState() == TWSTATE.PreSession) //twState > state open manager
                {
                    m_Manager.OpenSourceManager();
                }

                if (m_Manager != null && m_Manager.IsReady())
                {
                    // The using block disposes the default source once its name has been read.
                    using (TwainSource source = TwainSource.GetDefaultSource(m_Manager.GetApplicationIdentity(), m_Manager.GetEntryPoint())) //select twain source
                    {
                        sourceName = source.GetIdentity().ProductName;
                    }
                }

                return sourceName;
            }
        }

        /// <summary>
        /// Gets the number of sources loaded for this twain interface.
        /// </summary>
        public System.Collections.ArrayList SourceNames
        {
            get
            {
                if (m_Manager != null && m_Manager.GetState() == TWSTATE.PreSession) //twState > state open manager
                {
                    m_Manager.OpenSourceManager();
                }

                if (m_Manager != null && m_Manager.IsReady())
                {
                    ArrayList list = new ArrayList();
                    foreach (TwainSource source in TwainSource.GetSources(m_Manager.GetApplicationIdentity(), m_Manager.GetEntryPoint())) //press source list
                    {
                        list.Add(source.GetIdentity().ProductName);
                        // Each source is disposed as soon as its name is copied. The list holds
                        // only strings.
                        source.Dispose();
                    }

                    return list;
                }
                else
                    return new ArrayList();
            }
        }

        #region twain interface code

        #region profile code

        /// <summary>
        /// Gets or sets the active profile.
        /// </summary>
        public IScanSettings ActiveProfile
        {
            get
            {
                return m_Settings;
            }
            set
            {
                // A direct cast, unlike Initialize: a value of another IScanSettings type throws
                // InvalidCastException before the manager is touched. Null passes through and is
                // forwarded to SetSettings.
                m_Settings = (ScanSettings)value;

                if (m_Manager != null)
                {
                    m_Manager.SetSettings(m_Settings);
                }
            }
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets a value indicating that the current source allows duplex.
        /// </summary>
        public bool IsDuplexEnabled
        {
            get
            {
                if (this.m_Manager != null)
                {
                    if (this.m_Manager.GetCurrentSource() != null)
                    {
                        return this.m_Manager.GetCurrentSource().SupportsDuplex();
                    }
                }
                return false;
            }
        }

        #endregion

        #region public code
        /// <summary>
        /// Open the DataSourceManager - select TWAIN version to use
        /// </summary>
        /// <returns>True if the DataSourceManager opened successfully</returns>
        public bool OpenDSM()
        {
            if (m_Manager != null)
            {
                if (errorMessageRaised != null)
                {
                    // Code 3 with the current state is raised before any action, on every call
                    // with a manager present.
                    errorMessageRaised(this, new ErrorMessageEventArgs(3, StringTable.Get(-603995748) + m_Manager.GetState().ToString()));
                }

                // This relies on TWSTATE ordering: states at or below PreSession reopen the
                // manager. Above it, true is returned only when the state is exactly
                // SourceManagerOpen. SourceOpen and higher states give false without any change.
                if (m_Manager.GetState() <= TWSTATE.PreSession)
                {
                    return m_Manager.OpenSourceManager();
                }
                else
                {
                    return m_Manager.GetState() == TWSTATE.STATE_2;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Open the data source specified by SourceName - Select  TWAIN data source
        /// </summary>
        /// <returns>True if a data source has been opened successfully</returns>
        public bool OpenDS()
        {
            if (m_Manager != null && m_Manager.IsReady())
            {
                if (errorMessageRaised != null)
                {
                    errorMessageRaised(this, new ErrorMessageEventArgs(3, StringTable.Get(-603995719) + m_Manager.GetState().ToString()));
                }

                return m_Manager.OpenSource();
            }

            return false;
        }

        /// <summary>
        /// Open the data source specified by SourceName - Select  TWAIN data source
        /// </summary>
        /// <returns>True if a data source has been opened successfully</returns>
        public bool OpenDS(string SourceName)
        {
            if (m_Manager != null && m_Manager.IsReady())
            {
                if (errorMessageRaised != null)
                {
                    errorMessageRaised(this, new ErrorMessageEventArgs(3, StringTable.Get(-603995719) + m_Manager.GetState().ToString()));
                }

                // SourceName is used only when no source is current. Otherwise the name is ignored
                // and the current source is opened.
                if (m_Manager.GetCurrentSource() == null)
                {
                    TwainSource source = TwainSource.GetSource(SourceName, m_Manager.GetApplicationIdentity(), m_Manager.GetEntryPoint());
                    bool wasLoaded = m_Manager.LoadSource(source);

                    if (!wasLoaded)
                    {
                        return wasLoaded;
                    }
                    else
                    {
                        // LoadSource may already leave the session at SourceOpen. Returning here
                        // avoids a second OpenSource call.
                        if (m_Manager.GetState() == TWSTATE.STATE_3)
                        {
                            return true;
                        }
                    }
                }

                // Reached both when a source was already current and when loading left the state
                // below SourceOpen.
                return m_Manager.OpenSource();
            }

            return false;
        }

        /// <summary>
        /// Enable the data source
        /// <param name="IsBlocking">True to block while scan in progress</param>
        /// </summary>
        /// <returns>True if data source has been enabled successfully</returns>
        public bool EnableDS(bool IsBlocking)
        {
            if (this.m_Manager != null)
            {
                if (this.m_Manager.IsReady())
                {
                    // Unlike the other open and enable methods, this raises no code 3 message
                    // before acting.
                    return this.m_Manager.EnableSource(IsBlocking);
                }
            }
            return false;
        }

        /// <summary>
        /// Enable the user interface of the data source only
        /// </summary>
        /// <param name="IsBlocking">True to block while scan in progress</param>
        /// <returns>True if data source has been enabled successfully</returns>
        public bool EnableDSUIOnly(bool IsBlocking)
        {
            if (m_Manager != null && m_Manager.IsReady())
            {
                if (errorMessageRaised != null)
                {
                    errorMessageRaised(this, new ErrorMessageEventArgs(3, StringTable.Get(-603995691) + m_Manager.GetState().ToString()));
                }

                return m_Manager.EnableSourceUIOnly(IsBlocking);
            }

            return false;
        }

        /// <summary>
        /// Acquire image(s) from the currently selected TWAIN source
        /// </summary>
        /// <param name="settings">Scan Settings</param>
        /// <returns>True if acquire was successful</returns>
        public bool Acquire(IScanSettings settings)
        {
            // Throws InvalidCastException for any IScanSettings that is not a ScanSettings, even
            // when m_Manager is null.
            ScanSettings scanSettings = (ScanSettings)settings;

            if (m_Manager != null)
            {
                // The state can be PreSession while IsReady is true, so the manager is opened
                // before acquiring.
                if (m_Manager.IsReady())
                {
                    if (m_Manager.GetState() == TWSTATE.PreSession)
                    {
                        m_Manager.OpenSourceManager();
                    }

                    return m_Manager.Acquire(scanSettings);
                }
            }
            

            return false;
        }

        /// <summary>
        /// Allows you to select a source from the Twain device
        /// selector window.
        /// </summary>
        public string SelectSource()
        {
            if (m_Manager != null && m_Manager.IsReady())
            {
                if (m_Manager.GetState() == TWSTATE.PreSession)
                {
                    m_Manager.OpenSourceManager();
                }

                string info = m_Manager.ShowSourceSelector();

                //use could've been using the wizard to change device selection
                if (ScanSettings.CurrentDeviceID != info && m_Settings != null)
                {
                    m_Settings.Reset();
                }

                return info;
            }
            else
            {
                // The same empty string comes back when there is no manager and when it is not
                // ready.
                return string.Empty;
            }
        }

        /// <summary>
        /// Selects a source by name.
        /// </summary>
        public bool SelectSource(string SourceName)
        {
            // A null or empty name returns false without resetting settings or opening the
            // manager.
            if (m_Manager != null && m_Manager.IsReady() && !string.IsNullOrEmpty(SourceName))
            {
                // Settings are reset whenever the name differs from the static CurrentDeviceID.
                // This happens even when the early return below finds the name already loaded.
                if (ScanSettings.CurrentDeviceID != SourceName)
                {
                    if (m_Settings != null)
                    {
                        m_Settings.Reset();
                    }
                }

                if (m_Manager.GetState() == TWSTATE.PreSession)
                {
                    m_Manager.OpenSourceManager();
                }

                //no changes necessary
                if (m_Manager.GetCurrentSource() != null)
                {
                    if (m_Manager.GetCurrentSource().GetIdentity().ProductName == SourceName)
                    {
                        return true;
                    }
                }

                TwainSource source = TwainSource.GetSource(SourceName, m_Manager.GetApplicationIdentity(), m_Manager.GetEntryPoint());
                return m_Manager.LoadSource(source);
            }

            return false;
        }


        /// <summary>
        /// Sets or gets Twain Capability values from the Twain Source. Note
        /// this must be obtained after the source has been loaded. 
        /// Capability set values may be unrecognized - 
        /// in such a case, just reset the values in the scan manager.
        /// </summary>
        public CapabilityValues ManageCapabilities(CapabilityValues capability)
        {
            if (this.m_Manager != null && this.m_Manager.IsReady())
            {
                if (this.m_Manager.GetState() == TWSTATE.PreSession)
                {
                    this.m_Manager.OpenSourceManager();
                }

                return this.m_Manager.ManageCapabilities(capability);
            }

            //defautl ret
            return capability;
        }

        /// <summary>
        /// Sets or gets Twain Capability values from the Twain Source.  Note
        /// this must be obtained after the source has been loaded.
        /// Capability set values may be unrecognized - 
        /// in such a case, just reset the values in the scan manager.
        /// </summary>
        public List<CapabilityValues> ManageCapabilities(List<CapabilityValues> capability)
        {
            if (this.m_Manager != null && this.m_Manager.IsReady())
            {
                if (this.m_Manager.GetState() == TWSTATE.PreSession)
                {
                    this.m_Manager.OpenSourceManager();
                }

                return this.m_Manager.ManageCapabilities(capability);
            }

            //default ret
            return capability;
        }

        /// <summary>
        /// Gets the current Twain State
        /// </summary>
        public TWSTATE GetTwainState()
        {
            if (this.m_Manager != null && this.m_Manager.IsReady())
            {
                return this.m_Manager.GetState();
            }
            else
            {
                // Loaded is reported both when no manager exists and when it is not ready,
                // whatever its real state.
                return TWSTATE.Loaded;
            }
        }

        /// <summary>
        /// Sets the current Twain State
        /// </summary>
        public void SetTwainState(TWSTATE twainState)
        {
            if (this.m_Manager != null && this.m_Manager.IsReady())
            {
                this.m_Manager.SetState(twainState);
            }
        }

        /// <summary>
        /// Disables the current data source
        /// </summary>
        public void DisableDS()
        {
            if (this.m_Manager != null && this.m_Manager.IsReady())
            {
                // Disabling is done by moving the state back to SourceOpen. CloseDS and CloseDSM
                // below target SourceManagerOpen and PreSession in the same way.
                this.m_Manager.SetState(TWSTATE.STATE_3);
            }
        }

        /// <summary>
        /// Closes the current data source
        /// </summary>
        public void CloseDS()
        {
            if (this.m_Manager != null && this.m_Manager.IsReady())
            {
                this.m_Manager.SetState(TWSTATE.STATE_2);
            }
        }

        /// <summary>
        /// Closes the DataSourceManager
        /// </summary>
        public void CloseDSM()
        {
            if (this.m_Manager != null && this.m_Manager.IsReady())
            {
                this.m_Manager.SetState(TWSTATE.PreSession);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Executes object specific Dispose activity
        /// </summary>
        public void Dispose()
        {
            //this should be diposed
            this.Dispose(true);

            //this we will explicitly call
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Execute substance for protected Dispose of Twain
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does work. A call with false releases nothing.
            if (disposing)
            {
                if (m_Manager != null)
                {
                    // The manager is disposed before its handlers are removed. RemoveHandler gets
                    // new delegate instances, which match the ones added in Initialize because
                    // delegate equality compares target and method.
                    m_Manager.Dispose();

                    //remove listeners
                    m_Manager.RemoveHandler(new EventHandler<ScanningCompleteEventArgs>(this.OnScanningComplete));
                    m_Manager.RemoveHandler(new EventHandler<NativeScanFinishedEventArgs>(this.OnNativeScanFinished));
                    m_Manager.RemoveHandler(new EventHandler<FileScanFinishedEventArgs>(this.OnFileScanFinished));
                    m_Manager.RemoveHandler(new EventHandler<ErrorMessageEventArgs>(this.OnErrorMessageRaised));
                    m_Manager.RemoveHandler(new TwainManager.CloseRequestedHandler(this.OnCloseMessageRequested));
                    m_Manager.RemoveHandler(new TwainManager.TransferReadyHandler(this.OnTransferMessageStarted));
                    m_Manager.RemoveHandler(new TwainManager.DataSourceEventHandler(this.OnDataSourceEventRaised));
                    m_Manager.RemoveHandler(new TwainManager.DeviceEventHandler(this.onDeviceMessageRequested));
                    // After this every public member sees a null manager. The methods return
                    // false, empty values or their input, and none of them throws.
                    m_Manager = null;
                }
            }
        }

        /// <summary>
        /// Handler for data source events.
        /// </summary>
        public delegate void DataSourceEventRaisedHandler(object sender, MSG message);

        /// <summary>
        /// Handler for device messages.
        /// </summary>
        public delegate void DeviceMessageRequestedHandler(object sender);
    }

}
