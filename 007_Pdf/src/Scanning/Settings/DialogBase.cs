/*
 * Scanner capability settings: auto-rotate, deskew, duplex and progress display as booleans, plus
 * a profile name string.
 */
namespace Scanning.Settings
{
  /// <summary>
  /// Device context capability settings
  /// </summary>
  internal interface DialogBase
  {
    bool GetAutoRotate();

    void SetAutoRotate(bool p0);

    bool GetDeskew();

    void SetDeskew(bool p0);

    /// <summary>
    /// This setting is a property, while the others use get and set method pairs.
    /// </summary>
    bool ShowProgressIndicator { get; set;}

    bool GetDuplex();

    void SetDuplex(bool p0);

    string GetProfileName();

    void SetProfileName(string p0);
  }
}
