namespace CyraNia.Blazor.ImgScan
{
    /// <summary>
    /// State of the WebSocket to the scanner agent; the numbers are the browser's WebSocket.readyState.
    /// </summary>
    public enum ICWSocketStatus
    {
        CONNECTING,
        OPEN,
        CLOSING,
        CLOSED
    }
}
