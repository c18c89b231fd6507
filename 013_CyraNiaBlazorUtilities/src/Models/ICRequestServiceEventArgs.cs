using System;

namespace CyraNia.Blazor.Utilities
{
    /// <summary>
    /// One request to the image service: the service Url, the MethodName appended to it and the
    /// JSON Message posted as the body.
    /// </summary>
    public class ICRequestServiceEventArgs : EventArgs
    {
        string url;
        string methodName;
        string message;
        public string Url { get => url; set => url = value; }
        public string MethodName { get => methodName; set => methodName = value; }
        public string Message { get => message; set => message = value; }
    }
}
