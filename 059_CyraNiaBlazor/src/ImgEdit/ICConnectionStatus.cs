/*
 * Connection states numbered implicitly from NOTCONNECTED (0) to PAGE_NOT_SUPPORTED (6), so
 * reordering the members changes their stored numbers.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public enum ICConnectionStatus
    {
        NOTCONNECTED,
        CONNECTING,
        CONNECTED,
        CONNECTIONPING,
        CONNECTIONERROR,
        RECONNECTING,
        PAGE_NOT_SUPPORTED
    }
}
