/*
 * Caller identifier, licence string, version and debugger flag sent alongside a request.
 */
#region Usings

using System.Runtime.Serialization;

#endregion

namespace CyraNia.Imaging.Models; 

[DataContract(Name = "ICSecurityValues", Namespace = "urn:ic.cyrania.net")]
public class ICSecurityValues
{
    [DataMember]
    public string? CallingIdentifier { get; set; }

    [DataMember]
    public string? DigitalLicense { get; set; }

    /// <summary>
    /// Starts true, so an instance built in code reports a debugger until this is cleared.
    /// </summary>
    [DataMember]
    public bool IsDebuggerAttached { get; set; } = true;

    [DataMember]
    public string? Version { get; set; }
}
