namespace TwainScanning;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using Devices;
using CyraNia.Shared.ImgScan.Twain;
using ImageEvents;
using Presentation;
using ProgressEvents;
using ScanEvents;
using StatusEvents;

/// <summary>
/// A TWAIN session. A session holds the data source manager, the data source and the application identity
/// used to communicate with a single source, tracks the TWAIN state and raises notifications to the application.
/// </summary>
internal partial class TwainScanner : IDisposable
{
    /// <summary>
    /// The default application identity.
    /// </summary>
    internal static readonly bmc.TwainIdentity DefaultIdentity;

    private Devices.DeviceSession? deviceSession;
    private bjx.ScanContext? scanContext;
    private bma.ImageInfoBlock? imageInfo;
    private bool hasPendingTransfers;
    private bool identityForced;
    private Presentation.ProgressSettings? settings;
    private CyraNia.Shared.ImgScan.Twain.TWSTATE sessionState;
    private bool isBusy;
    private IntPtr windowHandle;
    private DeviceListener? deviceObserver;
    private CapabilityListener? capabilityObserver;
    private TransferListener? transferObserver;
    private ErrorListener? errorObserver;
    private bmc.TwainIdentity identity;

    /// <summary>
    /// Builds the default application identity.
    /// </summary>
    static TwainScanner()
    {
        bmc.TwainIdentity defaultIdentity = new bmc.TwainIdentity();
        System.Guid guid = System.Guid.NewGuid();
        // The identity Id comes from the first four bytes of a fresh GUID, so it differs on every
        // process start. CompareIdentities relies on this Id alone.
        defaultIdentity.Id = System.BitConverter.ToInt32(guid.ToByteArray(), 0);
        // The version fields come from this assembly's version, cast to short. A component above
        // 32767 wraps to a negative value.
        defaultIdentity.Version = new Twain.Versioning.VersionInfo()
        {
            MajorVersion = (short)GetProtocolVersion().Major,
            MinorVersion = (short)GetProtocolVersion().Minor,
            Language = CyraNia.Shared.ImgScan.Twain.LANGUAGE.USA,
            Country = CyraNia.Shared.ImgScan.Twain.COUNTRY.USA,
            Info = Assembly.GetExecutingAssembly().GetName().Name,
        };

        // The protocol is fixed at 2.0 and does not depend on the assembly version set above.
        defaultIdentity.ProtocolMajor = 2;
        defaultIdentity.ProtocolMinor = 0;
        defaultIdentity.SupportedGroups = 3;
        defaultIdentity.ReleaseDate = "04/03/2008";
        defaultIdentity.Manufacturer = "TWAIN Working Group";
        defaultIdentity.ProductName = "Application";
        DefaultIdentity = defaultIdentity;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TwainScanner" /> class.
    /// </summary>
    public TwainScanner()
    {
    }

    /// <summary>
    /// Occurs when a scan completes; the arguments carry the acquisition status.
    /// </summary>
    internal event EventHandler<ScanEvents.ErrorEventArgs>? ImageReady = (sender, e) => { };

    /// <summary>
    /// Fires an event that transfers images through native code.
    /// </summary>
    internal event EventHandler<ImageEvents.ImageEventArgs>? StatusChanged = (sender, e) => { };

    /// <summary>
    /// Fires an event that gets the image data as a DIB.
    /// </summary>
    internal event EventHandler<StatusEvents.StatusEventArgs>? Progress = (sender, e) => { };

    /// <summary>
    /// Fires an event that gets the scanning status.
    /// </summary>
    public event EventHandler<ProgressEvents.ProgressEventArgs>? Ended = (sender, e) => { };

    /// <summary>
    /// Opens the data source manager and the data source for the given settings and application identity.
    /// </summary>
    public void ApplyStatus(Presentation.ProgressSettings progressSettings, bmc.TwainIdentity applicationIdentity)
    {
        if (this.CanStart() == false)
        {
            return;
        }

        try
        {
            this.settings = progressSettings;
            // The state is set to S3 before the manager is opened. If any later step throws, the
            // catch block runs OnSourceClosed with the state as it was last set.
            this.SetSessionState(CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S3_PRESSETUP);

            // Open the data source manager.
            this.identity = applicationIdentity;
            this.deviceSession = new Devices.DeviceSession(this.identity);
            this.deviceSession.StatusReported += this.OnDeviceStatus;
            // This replaces the S3 set above with the state the new device session reports.
            this.SetSessionState(this.deviceSession.State);

            // EnsureSuccess turns a failed open into an exception. The catch below then steps the
            // source back and rethrows, so the caller still sees the failure.
            this.deviceSession.SendMessage(null, this.settings.Identities, Devices.DeviceSession.MSG.OpenDsm, CyraNia.Shared.ImgScan.Twain.CAPTYPE.USERINTERFACE)
                .EnsureSuccess();

            if (this.IsReady() == true)
            {
                this.settings.Source = this.deviceSession.OpenSource(this.settings.Identities);
                string versionText = this.GetStatusText();
                // GetStatusText returns text in the form "v{major}.{minor}: {info}", for example
                // "v2.1: Driver". The version check below uses the numeric major and minor values.
                // An empty text, which only happens when settings are null, skips
                // callback registration.
                if (!string.IsNullOrEmpty(versionText))
                {
                    int major = this.settings.Identities.DataSource.Version.MajorVersion;
                    int minor = this.settings.Identities.DataSource.Version.MinorVersion;
                    if ((major > 1) || ((major == 1) && (minor >= 9)))
                    {
                        // The callback is registered only for sources whose version is 1.9 or
                        // later. For any other source, no callback is registered here.
                        this.deviceSession.RegisterCallback(this.settings.Identities, this.settings.ConditionCode, this.settings.DataGroup);
                    }
                }
            }
        }
        catch (Exception)
        {
            // The partial setup is stepped back according to the state reached so far, and the
            // original exception is kept for the caller.
            this.OnSourceClosed();
            throw;
        }
    }

    /// <summary>
    /// Handles status reports from the device session.
    /// </summary>
    /// <param name="sender">Source of the event.</param>
    /// <param name="e">The <see cref="ProgressEvents.ProgressEventArgs"/> instance containing the event data.</param>
    private void OnDeviceStatus(object? sender, ProgressEvents.ProgressEventArgs e)
    {
    }

    /// <summary>
    /// Attaches a listener for device notifications.
    /// </summary>
    internal void AttachDeviceObserver(DeviceListener listener)
    {
        DeviceListener? previous;
        DeviceListener? current = this.deviceObserver;
        do
        {
            previous = current;
            // Lock-free attach. The field is read, the combined delegate is built, and it is
            // stored only if the field still holds the value that was read. If another thread
            // changed it in between, the loop retries with the new value, so no concurrent attach
            // or detach is lost. Delegate combination creates a new instance, so `previous` stays
            // a valid comparand.
            current = System.Threading.Interlocked.CompareExchange(ref this.deviceObserver, previous + listener, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Detaches a listener for device notifications.
    /// </summary>
    internal void DetachDeviceObserver(DeviceListener listener)
    {
        DeviceListener? previous;
        DeviceListener? current = this.deviceObserver;
        do
        {
            previous = current;
            // Same retry loop as attach. Removing a listener that is not attached leaves the
            // delegate unchanged, and removing the last one leaves the field null.
            current = System.Threading.Interlocked.CompareExchange(ref this.deviceObserver, previous - listener, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Attaches a listener for capability notifications.
    /// </summary>
    public void AttachCapabilityObserver(CapabilityListener listener)
    {
        CapabilityListener? previous;
        CapabilityListener? current = this.capabilityObserver;
        do
        {
            previous = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.capabilityObserver, previous + listener, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Detaches a listener for capability notifications.
    /// </summary>
    public void DetachCapabilityObserver(CapabilityListener listener)
    {
        CapabilityListener? previous;
        CapabilityListener? current = this.capabilityObserver;
        do
        {
            previous = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.capabilityObserver, previous - listener, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Attaches a listener for transfer notifications.
    /// </summary>
    public void AttachTransferObserver(TransferListener listener)
    {
        TransferListener? previous;
        TransferListener? current = this.transferObserver;
        do
        {
            previous = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.transferObserver, previous + listener, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Detaches a listener for transfer notifications.
    /// </summary>
    public void DetachTransferObserver(TransferListener listener)
    {
        TransferListener? previous;
        TransferListener? current = this.transferObserver;
        do
        {
            previous = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.transferObserver, previous - listener, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Attaches a listener for error notifications.
    /// </summary>
    public void AttachErrorObserver(ErrorListener listener)
    {
        ErrorListener? previous;
        ErrorListener? current = this.errorObserver;
        do
        {
            previous = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.errorObserver, previous + listener, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Detaches a listener for error notifications.
    /// </summary>
    public void DetachErrorObserver(ErrorListener listener)
    {
        ErrorListener? previous;
        ErrorListener? current = this.errorObserver;
        do
        {
            previous = current;
            current = System.Threading.Interlocked.CompareExchange(ref this.errorObserver, previous - listener, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Gets the application identity or null if the application identity is not yet known.
    /// </summary>
    internal bmc.TwainIdentity GetIdentity()
    {
        return this.identity;
    }

    /// <summary>
    /// Sets the application identity.
    /// </summary>
    private void SetIdentity(bmc.TwainIdentity value)
    {
        this.identity = value;
    }

    /// <summary>
    /// Gets the data source manager. You typically don't need this property. It is used to access the
    /// underlying DG_CONTROL/DAT_IDENTITY/MSG_GET APIs.
    /// </summary>
    internal Devices.DeviceSession GetScanRequest()
    {
        return this.deviceSession;
    }

    /// <summary>
    /// Sets the data source manager.
    /// </summary>
    private void SetScanRequest(Devices.DeviceSession value)
    {
        this.deviceSession = value;
    }

    /// <summary>
    /// Gets a value indicating whether we have a valid data source.
    /// </summary>
    internal bool IsReady()
    {
        return true;
    }

    /// <summary>
    /// Gets the scan context used during event processing.
    /// </summary>
    internal bjx.ScanContext GetDataSource()
    {
        return this.scanContext;
    }

    /// <summary>
    /// Gets the settings that provide the connection to the data source used by this session.
    /// </summary>
    internal Presentation.ProgressSettings GetScanStatus()
    {
        return this.settings;
    }

    /// <summary>
    /// Sets the settings that provide the connection to the data source used by this session.
    /// </summary>
    internal void SetScanStatus(Presentation.ProgressSettings value)
    {
        this.settings = value;
    }

    /// <summary>
    /// Gets the current TWAIN state.
    /// </summary>
    internal CyraNia.Shared.ImgScan.Twain.TWSTATE GetSessionState()
    {
        return this.sessionState;
    }

    /// <summary>
    /// Sets the current TWAIN state.
    /// </summary>
    internal void SetSessionState(CyraNia.Shared.ImgScan.Twain.TWSTATE value)
    {
        this.sessionState = value;
    }

    /// <summary>
    /// Helper function to check that a session may be started.
    /// </summary>
    /// <returns><c>true</c> if initialization succeeded.</returns>
    private bool CanStart()
    {
        try
        {
            Debug.Assert(this.isBusy == false, "Reentrancy not allowed");
            return true;
        }
        catch (Exception)
        {
            this.OnSourceClosed();
            throw;
        }
    }

    /// <summary>
    /// Window procedure to process TWAIN specific messages.
    /// </summary>
    /// <returns>Always zero.</returns>
    protected IntPtr WindowProc(IntPtr hwnd, int message, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        return IntPtr.Zero;
    }

    /// <summary>
    /// Helper to raise the <see cref="ImageReady"/> event.
    /// </summary>
    private void RaiseImageReady()
    {
        EventHandler<ScanEvents.ErrorEventArgs>? handler = this.ImageReady;
        if (handler != null)
        {
            ScanEvents.ErrorEventArgs args = new ScanEvents.ErrorEventArgs(CyraNia.Shared.ImgScan.Twain.ACQSTATUS.FAILURE);
            // Any state not listed here keeps the FAILURE status set above. S4 through S7 count as
            // success, and S2 or S3 count as cancelled.
            switch (this.GetSessionState())
            {
                case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S4_TRANSFERREADY:
                case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S5_TRANSFERRING:
                case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S6_TRANSFERDONE:
                case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S7_NEGOTIATECLOSE:
                {
                    args.Status = CyraNia.Shared.ImgScan.Twain.ACQSTATUS.SUCCESS;
                    break;
                }
                case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S3_PRESSETUP:
                case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S2_SOURCEMANAGER:
                {
                    args.Status = CyraNia.Shared.ImgScan.Twain.ACQSTATUS.CANCELLED;
                    break;
                }
            }

            handler(this, args);
        }
    }

    /// <summary>
    /// Helper to notify the attached device listeners.
    /// </summary>
    private void RaiseDeviceNotification()
    {
        if (this.deviceObserver != null)
        {
            ScanEvents.ErrorEventArgs args = new ScanEvents.ErrorEventArgs(CyraNia.Shared.ImgScan.Twain.ACQSTATUS.FAILURE);
            // Device listeners get SUCCESS only from S6 or S7. S4 and S5 report FAILURE here,
            // unlike in RaiseImageReady.
            switch (this.GetSessionState())
            {
                case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S6_TRANSFERDONE:
                case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S7_NEGOTIATECLOSE:
                {
                    args.Status = CyraNia.Shared.ImgScan.Twain.ACQSTATUS.SUCCESS;
                    break;
                }
            }

            this.deviceObserver(this, args);
        }
    }

    /// <summary>
    /// Helper to raise the <see cref="Progress"/> event.
    /// </summary>
    private void RaiseProgress()
    {
        EventHandler<StatusEvents.StatusEventArgs>? handler = this.Progress;
        if (handler != null)
        {
            handler(this, new StatusEvents.StatusEventArgs(null));
        }
    }

    /// <summary>
    /// Helper to raise the <see cref="Ended"/> event.
    /// </summary>
    private void RaiseEnded()
    {
        EventHandler<ProgressEvents.ProgressEventArgs>? handler = this.Ended;
        if (handler != null)
        {
            // The message name is looked up by the numeric value of the source's last message.
            // Settings and Source must be set when this runs.
            handler(this, new ProgressEvents.ProgressEventArgs(CyraNia.Shared.ImgScan.Twain.TWAIN.DitMsgToString[this.settings.Source.LastMessage.ToPodEnumValue()]));
        }
    }

    /// <summary>
    /// Handles error conditions from the previous call.
    /// </summary>
    /// <param name="status">The result of the previous call.</param>
    /// <returns>Always <c>true</c>.</returns>
    private bool HandleResult(bmg.MemoryBlock status)
    {
        // Only Failure triggers the step-back. Every other result, including Success, falls
        // through without action, and the method returns true in all cases.
        switch (status)
        {
            case bmg.MemoryBlock.Success:
            {
                break;
            }

            case bmg.MemoryBlock.Failure:
            {
                this.OnSourceClosed();
                break;
            }
        }

        return true;
    }

    /// <summary>
    /// Formats a trace line from a prefix and a text.
    /// </summary>
    /// <param name="prefix">The prefix of the line.</param>
    /// <param name="text">The text of the line.</param>
    /// <returns>The formatted line.</returns>
    private static string FormatTraceLine(string prefix, string text)
    {
        string line = "\t\t\u0001    " + prefix + " --> " + text;
        try
        {
            if (prefix.Length == 0)
            {
                // An empty prefix drops the arrow but keeps the four-space indent.
                line = "\t\t\u0001    " + text;
            }
            else if (prefix[0] == 'H')
            {
                // A prefix starting with 'H' drops both the indent and the prefix, leaving only
                // the text.
                line = "\t\t\u0001" + text;
            }
            else if (prefix[0] == '*')
            {
                // A prefix starting with '*' keeps the prefix and arrow but drops the indent.
                line = "\t\t\u0001" + prefix + " --> " + text;
            }
            else
            {
                line = "\t\t\u0001    " + prefix + " --> " + text;
            }
        }
        catch (Exception)
        {
        }

        return line;
    }

    /// <summary>
    /// Helper function to convert the data group to a string.
    /// </summary>
    /// <param name="capability">The capability whose data group is named.</param>
    /// <returns>The name of the data group.</returns>
    private string GetDataGroupName(bmd.CapabilityName capability)
    {
        // A data group with no name in the table is shown in hex. For example, value 16 becomes
        // "TWDG_0x10".
        if (string.IsNullOrEmpty(CyraNia.Shared.ImgScan.Twain.TWAIN.DgToString[capability.DataGroup.ToPodEnumValue()]))
        {
            return "TWDG_0x" + capability.DataGroup.ToPodEnumValue().ToString("X", System.Globalization.CultureInfo.InvariantCulture);
        }

        return CyraNia.Shared.ImgScan.Twain.TWAIN.DgToString[capability.DataGroup.ToPodEnumValue()];
    }

    /// <summary>
    /// Default handler for errors raised while a TWAIN message is processed.
    /// </summary>
    /// <param name="message">TWAIN message being processed when the exception was thrown.</param>
    /// <param name="exception">Exception being thrown.</param>
    protected void OnMessageError(CyraNia.Shared.ImgScan.Twain.MSG message, Exception exception)
    {
    }

    /// <summary>
    /// Ends a session, stepping the source back according to the current state.
    /// The application should not be closed until the session is returned to the S3 state.
    /// </summary>
    protected void OnSourceClosed()
    {
        // Only the step for the current state is taken. The method does not loop through the lower
        // states.
        switch (this.GetSessionState())
        {
            case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S7_NEGOTIATECLOSE:
            {
                this.CloseUserInterface();
                break;
            }

            case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S6_TRANSFERDONE:
            {
                // This drains whatever transfers are still pending before the source leaves S6.
                this.FlushPendingTransfers();
                break;
            }

            case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S5_TRANSFERRING:
            case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S4_TRANSFERREADY:
            {
                // You might be wondering why we don't call PendingXfers with MSG_ENDXFER.  This is because
                // PendingXfers with MSG_ENDXFER will move the transfer into S6, then PendingXfers with
                // MSG_RESET moves it from S6 to S5 and then S4.  This just saves us a step...
                this.settings.Source.PendingXfers(this.settings.Identities);
                // The second call passes false, after the call above with only the identities.
                this.settings.Source.PendingXfers(this.settings.Identities, false);
                break;
            }

            case CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S3_PRESSETUP:
            {
                // Closing down when the data source is open. We've got to bring the states back in
                // line first.  TWAIN does not recommend calling Enable/DisableDSUserInterface.
                this.settings.Source.DisableDSUserInterface(this.settings.Identities);
                break;
            }

            default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Disables the data source user interface.
    /// </summary>
    private void CloseUserInterface()
    {
        // This guards only the settings. Source is dereferenced without a check.
        if (this.GetScanStatus() != null)
        {
            this.settings.Source.DisableDSUserInterface(this.settings.Identities);
        }
    }

    /// <summary>
    /// Ends pending transfers while any are left.
    /// </summary>
    private void FlushPendingTransfers()
    {
        // The loop ends when the pending flag is false or when a call returns anything other than
        // SUCCESS. The flag is not changed inside this loop.
        while (this.hasPendingTransfers == true)
        {
            if (this.settings.Source.PendingXfers(this.settings.Identities).ReturnCode != CyraNia.Shared.ImgScan.Twain.TWRC.SUCCESS)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns true if the current state is 2.
    /// </summary>
    /// <returns>Returns true if the current state is 2.</returns>
    internal bool IsSourceOpen()
    {
        return this.GetSessionState() == CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S2_SOURCEMANAGER;
    }

    /// <summary>
    /// Returns true if the current state is 3.
    /// </summary>
    /// <returns>Returns true if the current state is 3.</returns>
    internal bool CanNegotiate()
    {
        return this.GetSessionState() == CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S3_PRESSETUP;
    }

    /// <summary>
    /// Returns true if the current state >= 3.
    /// </summary>
    /// <returns>Returns true if the current state >= 3.</returns>
    internal bool IsTransferring()
    {
        // This comparison relies on the TWSTATE values being declared in ascending state order.
        return this.GetSessionState() >= CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S3_PRESSETUP;
    }

    /// <summary>
    /// Returns true if the current state == 4
    /// </summary>
    /// <returns>Returns true if the current state is 4.</returns>
    internal bool CanTransfer()
    {
        return this.GetSessionState() == CyraNia.Shared.ImgScan.Twain.TWSTATE.TWSTATE_S4_TRANSFERREADY;
    }

    /// <summary>
    /// Requests the visibility of the native data source user interface.
    /// </summary>
    /// <returns>Always <c>true</c>.</returns>
    internal bool SetUiVisible(bool visible)
    {
        return true;
    }

    /// <summary>
    /// Requests the visibility of the progress indicator.
    /// </summary>
    /// <returns>Always <c>true</c>.</returns>
    internal bool SetProgressVisible(bool visible)
    {
        return true;
    }

    #region CapabilitySetting

    /// <summary>
    /// Shortcut method to get the current capability value.
    /// </summary>
    /// <remarks>essentially duplicates the source function of the same name, which serves the same purpose</remarks>
    /// <param name="capValues">The capability to query.</param>
    /// <returns>The capability values returned by the source, or a default instance with messages.</returns>
    public CapabilityValues NegotiateCapability(CapabilityValues capValues)
    {
        // The caller's values are wrapped read-only, so the returned default never aliases them.
        CyraNia.Shared.ImgScan.Twain.CapabilityValues result = new CyraNia.Shared.ImgScan.Twain.CapabilityValues((CyraNia.Shared.ImgScan.Twain.FreezableBase)capValues.AsReadOnly());
        result.Messages = new Collection<string>();
        // Application name and version are added only when both an identity and an AppInfo
        // instance exist. AddIfNotNull skips null entries.
        if (this.identity != null && CyraNia.Shared.ImgScan.Twain.AppInfo.Instance != null)
        {
            result.Messages.AddIfNotNull(CyraNia.Shared.ImgScan.Twain.AppInfo.Instance.Details.Name);
            result.Messages.AddIfNotNull(CyraNia.Shared.ImgScan.Twain.AppInfo.Instance.Details.Version);
        }

        if (this.settings != null)
        {
            // Settings without a source give back the default with a failure message.
            // AddIfNotNullAndNotPresent keeps this message from being duplicated.
            if (this.settings.Source == null)
            {
                string message = "GetCap(" + capValues.Capability + ") FAILED, source state problem";
                result.Messages.AddIfNotNullAndNotPresent(message);
            }
            else
            {
                // When a source is present, its result is returned, and the messages gathered
                // above are not part of it.
                return this.settings.Source.NegotiateCapability(result);
            }
        }
        else
        {
            System.Diagnostics.Debug.WriteLine("TwainSession.GetCap: will fail because no TwainSource is available, returning default instance");
        }

        return result;
    }

    /// <summary>
    /// Shortcut method to get the current capability values.
    /// </summary>
    /// <remarks>essentially duplicates the source function of the same name, which serves the same purpose</remarks>
    /// <param name="capValues">The capabilities to query.</param>
    /// <returns>The capability values returned by the source, or a default list with messages.</returns>
    public List<CapabilityValues> NegotiateCapabilities(List<CapabilityValues> capValues)
    {
        // An empty input list yields a default built from null rather than throwing on index 0.
        CyraNia.Shared.ImgScan.Twain.CapabilityValues first = new CyraNia.Shared.ImgScan.Twain.CapabilityValues((capValues.Count == 0) ? null : capValues[0]);

        // Set the return list and add the default to it.
        List<CyraNia.Shared.ImgScan.Twain.CapabilityValues> results = new List<CyraNia.Shared.ImgScan.Twain.CapabilityValues>
        {
            first,
        };
        first.Messages = new Collection<string>();
        if (this.identity != null && CyraNia.Shared.ImgScan.Twain.AppInfo.Instance != null)
        {
            first.Messages.AddIfNotNull(CyraNia.Shared.ImgScan.Twain.AppInfo.Instance.Details.Name);
            first.Messages.AddIfNotNull(CyraNia.Shared.ImgScan.Twain.AppInfo.Instance.Details.Version);
        }

        if (this.settings != null)
        {
            if (this.settings.Source == null)
            {
                string message = "GetCap() FAILED, source state problem";
                first.Messages.AddIfNotNullAndNotPresent(message);
                // Without a source, the caller gets a one-element list holding the default and its
                // messages.
                return results;
            }
            else
            {
                // The default list is cleared, but the source's own list is what gets returned.
                results.Clear();
                return this.settings.Source.NegotiateCapabilities(capValues);
            }
        }
        else
        {
            System.Diagnostics.Debug.WriteLine("TwainSession.GetCapability returning default with error, no TwainSource available");
        }

        return results;
    }

    /// <summary>
    /// Easy-to-use method to set the value of a TWAIN source capability.
    /// </summary>
    /// <param name="capValues">The capabilities to send.</param>
    /// <param name="message">The capability message.</param>
    /// <returns>The capability values returned by the source, or a default list.</returns>
    public List<CapabilityValues> SendCapabilityMessage(List<CapabilityValues> capValues, CAPMSG message)
    {
        // Set the return list and add the default to it.
        List<CyraNia.Shared.ImgScan.Twain.CapabilityValues> results = new List<CyraNia.Shared.ImgScan.Twain.CapabilityValues>
        {
            new CyraNia.Shared.ImgScan.Twain.CapabilityValues((capValues.Count == 0) ? null : capValues[0]),
        };

        // This needs both settings and a source. Otherwise a one-element default list is returned
        // and no message is sent.
        if (this.settings != null && this.settings.Source != null)
        {
            results.Clear();
            return this.settings.Source.SendCapabilityMessage(capValues, message);
        }

        return results;
    }

    /// <summary>
    /// Set the application identity directly, in this way you can
    /// set values that are forbidden by TWAIN.
    /// </summary>
    /// <param name="value">The settings to use.</param>
    /// <returns><c>false</c> if <paramref name="value"/> is null.</returns>
    internal bool CanAcceptStatus(Presentation.ProgressSettings value)
    {
        // Null is rejected, leaving the current settings and the forced flag unchanged.
        if (value == null)
        {
            return false;
        }

        this.settings = value;

        // Mark that we forced the app ID to a specific value.
        this.identityForced = true;
        return true;
    }

    #endregion

    /// <summary>
    /// Shortcut method to get the Source version as a string
    /// </summary>
    /// <returns>The version text, or an empty string.</returns>
    internal string GetStatusText()
    {
        if (this.settings == null)
        {
            return string.Empty;
        }

        // The info text is trimmed of NUL characters from both ends. For example, major 2, minor 1
        // and info "Drv\0\0" give "v2.1: Drv". Settings must carry Identities with a DataSource,
        // since only settings is null-checked.
        return "v" + this.settings.Identities.DataSource.Version.MajorVersion + "." + this.settings.Identities.DataSource.Version.MinorVersion + ": " + this.settings.Identities.DataSource.Version.Info.Trim(new[] { '\0' });
    }

    /// <summary>
    /// Helper to set the DSM, mostly to help with overzealous data sources that free our DSM.
    /// </summary>
    /// <param name="value">The device session to use.</param>
    internal bool CanSubmitRequest(Devices.DeviceSession value)
    {
        // If the incoming value is null, or it is the same as the current value, skip the rest of this.
        if ((value == null) || (this.deviceSession == value))
        {
            // A null value, or the session already held, leaves the field alone. The result then
            // reports whether a session exists and is loaded.
            return this.deviceSession != null && this.deviceSession.IsLoaded; // avoid reloading the DSM when its already loaded.
        }

        // A different session replaces the current one without disposing it and always reports
        // success.
        this.deviceSession = value;
        return true;
    }

    /// <summary>
    /// Allows state to be set, without validation.
    /// </summary>
    /// <param name="value">The new state.</param>
    internal void ChangeSessionState(CyraNia.Shared.ImgScan.Twain.TWSTATE value)
    {
        this.SetSessionState(value);
    }

    /// <summary>
    /// Compares two identities and returns the matching TWCC condition code.
    /// </summary>
    /// <param name="first">The first identity.</param>
    /// <param name="second">The second identity.</param>
    /// <returns>The condition code.</returns>
    internal static CyraNia.Shared.ImgScan.Twain.TWCC CompareIdentities(bmc.TwainIdentity first, bmc.TwainIdentity second)
    {
        // Assume success if either identity is missing.
        if ((first == null) || (second == null))
        {
            // A missing identity on either side counts as a match.
            return CyraNia.Shared.ImgScan.Twain.TWCC.SUCCESS;
        }

        // Only the Id is compared, so two identities with the same Id and different names still
        // match.
        return first.Id == second.Id
            ? CyraNia.Shared.ImgScan.Twain.TWCC.SUCCESS
            : CyraNia.Shared.ImgScan.Twain.TWCC.BADDEST;
    }

    /// <summary>
    /// Helper function to return the version of this assembly.
    /// </summary>
    /// <returns>The assembly version.</returns>
    internal static Version GetProtocolVersion()
    {
        return typeof(TwainScanner).Assembly.GetName().Version;
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Actual dispose method.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release managed resources.</param>
    protected virtual void Dispose(bool disposing)
    {
        // When called with false, nothing is released.
        if (disposing)
        {
            // Dispose all managed resources here.
            (this.settings as IDisposable)?.Dispose();
            (this.deviceSession as IDisposable)?.Dispose();
            if (this.windowHandle != IntPtr.Zero)
            {
                this.windowHandle = IntPtr.Zero;
            }
        }
    }
}
