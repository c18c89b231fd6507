namespace CyraNia.Blazor.ImgScan
{
    /// <summary>
    /// Carries the new state of the scanner agent's WebSocket to event handlers.
    /// </summary>
    public class ICConnectionStatusEventArgs : EventArgs
    {
        ICWSocketStatus connectionStatus;
        public ICWSocketStatus ConnectionStatus
        {
            get { return connectionStatus; }
            set { connectionStatus = value; }
        }
    }
}
