namespace CyraNia.SL.Imaging
{
  /// <summary>
  /// The URL scheme that switches the push binding to transport security, and the actions of the
  /// messages the imaging service pushes to its clients. Where the service names an action
  /// (connection start, ping, image data) the same text is used here.
  /// </summary>
  public static class Consts
  {
    public const string HTTPS = "https";

    public const string NotifyConnectionStart = "ICSLImageManager/EndReceive";

    public const string NotifyConnectionEnd = "ICSLImageManager/ConnectionEnd";

    public const string NotifyConnectionPing = "http://schemas.cyrania.com/2013/10/IICService/Ping";

    public const string ImageServicePushAction = "ImageManagerService";

    public const string ManagementServicePushAction = "ICSLImageManager/Management";

    public const string SaveDataServicePushAction = "ICSLImageManager/SaveData";

    public const string InformationServicePushAction = "ICSLImageManager/Information";
  }
}
