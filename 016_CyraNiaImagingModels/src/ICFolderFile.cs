/*
 * Data contract carrying a file's name, full name and extension; all three may be null and nothing
 * here fills them.
 */
#region Usings

using System.Runtime.Serialization;

#endregion

namespace CyraNia.Imaging.Models; 

[DataContract(Name = "ICFolderFile", Namespace = "urn:ic.cyrania.net")]
public class ICFolderFile
{
    [DataMember]
    public string? Name { get; set; }

    [DataMember]
    public string? FullName { get; set; }

    [DataMember]
    public string? Extension { get; set; }
}
