namespace CyraNia.Blazor.Utilities
{
    /// <summary>
    /// The outcome of one ServiceClient request: the HTTP status code, and the body in Response
    /// (success) or in Error (failure).
    /// </summary>
    public class ICResponseStatus
    {
        bool status;
        int statusCode;
        string response;
        string error;
        public bool Status { get => status; set => status = value; }
        public int StatusCode { get => statusCode; set => statusCode = value; }
        public string Response { get => response; set => response = value; }
        public string Error { get => error; set => error = value; }
    }
}
