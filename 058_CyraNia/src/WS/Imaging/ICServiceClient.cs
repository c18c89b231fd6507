namespace CyraNia.WS.Imaging
{
    using CyraNia.Environment;
    using CyraNia.Imaging;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;

    /// <summary>
    /// This class is a ICService client.
    /// </summary>
    public class ICServiceClient : IDisposable
    {
        private object syncRoot = new object();
        private Timer pingTimer;
        private double pingInterval = 5.0;
        private int failedPings;
        private int maxFailedPings = 60;
        private TimeoutDelegate timeoutHandler;

        /// <summary>
        /// Constructor for ICServiceClient Class.
        /// </summary>
        /// <param name="ClientPingValue">A double value that represents an interval in seconds between consecutive ping messages sent to the server.</param>
        public ICServiceClient(double ClientPingValue)
        {
            // The value is in seconds and replaces the default of 5.0. It is read only when
            // Initialize creates the timer.
            this.pingInterval = ClientPingValue;
        }

        /// <summary>
        /// Event that can be raised if the client detects that the server channels are closed.
        /// </summary>
        public event TimeoutDelegate Timeout
        {
            add
            {
                TimeoutDelegate previous;
                TimeoutDelegate timeout = this.timeoutHandler;
                // This is a lock-free update. If another thread changes the handler between the
                // read and the CompareExchange, the loop retries against the new value, so
                // concurrent subscribers are not lost.
                do
                {
                    previous = timeout;
                    TimeoutDelegate combined = (TimeoutDelegate)Delegate.Combine(previous, value);
                    timeout = Interlocked.CompareExchange<TimeoutDelegate>(ref this.timeoutHandler, combined, previous);
                }
                while (timeout != previous);
            }
            remove
            {
                TimeoutDelegate previous;
                TimeoutDelegate timeout = this.timeoutHandler;
                // This uses the same compare-and-retry loop as add, so a removal racing with an
                // add cannot drop either change.
                do
                {
                    previous = timeout;
                    TimeoutDelegate remaining = (TimeoutDelegate)Delegate.Remove(previous, value);
                    timeout = Interlocked.CompareExchange<TimeoutDelegate>(ref this.timeoutHandler, remaining, previous);
                }
                while (timeout != previous);
            }
        }

        /// <summary>
        /// Returns/sets an object implementing the IImageManagerClient interface.
        /// </summary>
        public IImageManagerClient LocalClient { get; set; }

        /// <summary>
        /// Returns/sets an CyraNia.Imaging.ICImageManager object.
        /// </summary>
        public ICImageManager ImageManager { get; set; }

        /// <summary>
        /// Returns/sets a string value that represents a unique identifier for the calling instance.
        /// </summary>
        public string CallingIdentifier { get; set; }

        /// <summary>
        /// Returns/sets a boolean value.
        /// False: Clients that are not read only instances.
        /// True: Clients that are read only instances that can access the API only to obtain the version information.
        /// </summary>
        public bool ReadOnlyInstance { get; set; }

        /// <summary>
        /// Returns/sets a boolean value.
        /// True: if the client is using a debugger. False: if the client is not using a debugger.
        /// </summary>
        public bool IsDebuggerAttached { get; set; }

        /// <summary>
        /// Returns/sets security information for the license applied to the client.
        /// </summary>
        public ClientSecurity ClientLicense { get; set; }

        /// <summary>
        /// Returns/sets error information. 
        /// </summary>
        public string Error { get; set; }

        private void Ping(object state)
        {
            Message messageToSend = null;
            // Timer callbacks can overlap when a tick runs longer than the interval. The lock
            // keeps the failure counter and the timer field consistent across those threads.
            lock (this.syncRoot)
            {
                messageToSend = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "http://schemas.cyrania.com/2013/10/IICService/Ping", "");
                messageToSend.Headers.Add(MessageHeader.CreateHeader("Pinging", string.Empty, "We are: "));
                try
                {
                    // Only an exception thrown synchronously by BeginReceive counts as a failed
                    // ping. Errors reported through PingCompleted are swallowed there and never
                    // reach the counter.
                    if (this.LocalClient != null)
                    {
                        this.LocalClient.BeginReceive(messageToSend, new AsyncCallback(this.PingCompleted), this.LocalClient);
                    }
                }
                catch
                {
                    // The limit is checked before the counter is raised, so with the default of 60
                    // the timeout fires on the 61st failed ping. The counter is then reset to 0
                    // and the trailing increment leaves it at 1.
                    if (this.maxFailedPings <= this.failedPings)
                    {
                        this.Error = "Failed pings to server: " + this.failedPings.ToString();
                        this.failedPings = 0;
                        // The timer is disposed here, from inside its own callback, so no further
                        // pings are scheduled once the timeout has been reported.
                        this.StopPinging();
                        // Handlers run on the timer's thread-pool thread while syncRoot is still
                        // held. A handler that waits on another thread which needs this lock will
                        // deadlock.
                        if (timeoutHandler != null) timeoutHandler(this);
                    }
                    this.failedPings++;
                }
            }
        }

        private void PingCompleted(IAsyncResult asyn)
        {
            // The client that started the receive is passed as the async state, so the matching
            // EndReceive goes to that client even if LocalClient has since been replaced or set to
            // null.
            IImageManagerClient asyncState = asyn.AsyncState as IImageManagerClient;
            try
            {
                asyncState.EndReceive(asyn);
            }
            catch (Exception)
            {
            }
        }

        private void StopPinging()
        {
            // This is safe to call repeatedly. Once the field is null, later calls from Dispose or
            // the timeout path do nothing.
            if (this.pingTimer != null)
            {
                this.pingTimer.Dispose();
                this.pingTimer = null;
            }
        }

        /// <summary>
        /// Initializes the client.
        /// </summary>
        public void Initialize()
        {
            if (!this.ReadOnlyInstance)
            {
                // The first ping is sent one full interval after Initialize, not immediately. With
                // the default of 5.0, both the delay and the period are 5 seconds. Read-only
                // instances never ping and so never raise Timeout.
                this.pingTimer = new Timer(new TimerCallback(this.Ping), null, TimeSpan.FromSeconds(this.pingInterval), TimeSpan.FromSeconds(this.pingInterval));
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the resources used by the client instance, including the image manager.
        /// </summary>
        public void Dispose()
        {
            /* Dispose image manager */
            if (ImageManager != null)
            {
                // The manager is closed before it is disposed. Dispose(bool) below disposes it
                // without calling Close.
                ImageManager.Close();
                ImageManager.Dispose();
                ImageManager = null;
            }

            /* Stop pinging */
            StopPinging();

            /* Dispose of managed resources */
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
            if (this.LocalClient != null)
            {
                this.LocalClient = null;
            }
        }

        /// <summary>
        /// Disposes of unmanaged resources used by the client instance. 
        /// </summary>
        /// <param name="DisposeImage">If True, disposes the managed resources used by the client instance.</param>
        public void Dispose(bool DisposeImage)
        {
            // When false, the image manager is left as it is for the caller to release, while
            // pinging is still stopped.
            if (DisposeImage)
            {
                if (ImageManager != null)
                {
                    ImageManager.Dispose();
                    ImageManager = null;
                }
            }

            /* Stop pinging */
            StopPinging();

            /* Dispose of managed resources */
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
            if (this.LocalClient != null)
            {
                this.LocalClient = null;
            }
        }
        #endregion

        /// <summary>
        /// A method for server-timeout notifications.
        /// </summary>
        /// <param name="sender">The event sender source.</param>
        public delegate void TimeoutDelegate(object sender);

    }
}
