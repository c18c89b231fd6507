/*
 * Flags enum of PDF permissions; AllowPrinting, 2052, includes the 4 bit of AllowDegradedPrinting,
 * and AllowModalLowCopy equals AllowCopy.
 */
using System;

namespace CyraNia.Shared.ImgEdit
{
  [Flags]
  public enum PDFPermissionType
  {
    Default = 0,
    AllowModifyContents = 8,
    AllowCopy = 16, // 0x00000010
    AllowPrinting = 2052, // 0x00000804
    AllowModalLowCopy = AllowCopy, // 0x00000010
    AllowModifyAnnotations = 32, // 0x00000020
    AllowFillIn = 256, // 0x00000100
    AllowScreenReaders = 512, // 0x00000200
    AllowAssembly = 1024, // 0x00000400
    AllowDegradedPrinting = 4,
  }
}
