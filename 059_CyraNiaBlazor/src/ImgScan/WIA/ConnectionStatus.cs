/*
 * Gives the connection state as a two-value code: 0 is not connected and 1 is connected.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{
	public enum ConnectionStatus
	{
		NotConnected = 0,
		Connected = 1
	}
}
