using System;

namespace CyraNia.Blazor.Models
{
  /// <summary>
  /// Contains event data for the ErrorOccurred event.
  /// </summary>
  public class ICErrorOccurredEventArgs : EventArgs
  {
    /// <summary>
    /// All three strings default to null; handlers should not assume any of them is filled in.
    /// </summary>
    string controlName;
    string methodName;
    string errorMessage;
    /// <summary>
    /// Gets or sets the control name.
    /// </summary>
    public string ControlName { get => controlName; set => controlName = value; }
    /// <summary>
    /// Gets or sets the method name.
    /// </summary>
    public string MethodName { get => methodName; set => methodName = value; }
    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    public string ErrorMessage { get => errorMessage; set => errorMessage = value; }
  }
}
