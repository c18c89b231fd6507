/*
 * Serializable record of one image file's path, directory, name, extension, size and format,
 * exchanged under the urn:ic.cyrania.net contract namespace; each string may be null and no member
 * is derived from another.
 */
#region Usings

using System.Runtime.Serialization;
using CyraNia.Shared.Common;

#endregion

namespace CyraNia.Imaging.Models; 

[DataContract(Name = "ICImageFileProperties", Namespace = "urn:ic.cyrania.net")]
public class ICImageFileProperties
{
    [DataMember]
    public string? ImageFilePath { get; set; }

    [DataMember]
    public string? ImageFileDirectory { get; set; }

    [DataMember]
    public string? ImageFileName { get; set; }

    [DataMember]
    public string? ImageFileExtension { get; set; }

    /// <summary>
    /// A long, so sizes beyond the int range still fit.
    /// </summary>
    [DataMember]
    public long ImageFileSize { get; set; }

    [DataMember]
    public ICImageFormat ImageFileFormat { get; set; }
}
