/*
 * Event payload that carries a single ICConnectionStatus value, stored and returned as given.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public class ICConnectionStatusEventArgs : EventArgs
    {
        ICConnectionStatus connectionStatus;
        public ICConnectionStatus ConnectionStatus
        {
            get { return connectionStatus; }
            set { connectionStatus = value; }
        }
    }
}
