// The native structs that each Native.* wrapper is created from (the C++/CLI original names them as nested
// types: NativeAnnotation.NativeAnnotationTag, ...); opaque here, as nothing reads their fields.

namespace Native.Annotation
{
    internal partial class NativeAnnotation
    {
        internal struct NativeAnnotationTag { }
    }
}

namespace Native.Buffer
{
    internal partial class NativeBuffer
    {
        internal struct NativeBufferTag { }
    }
}

namespace Native.Document
{
    internal partial class NativeDocument
    {
        internal struct NativeDocumentTag { }
    }
}

namespace Native.Field
{
    internal partial class NativeField
    {
        internal struct NativeFieldTag { }
    }
}

namespace Native.Font
{
    internal partial class NativeFont
    {
        internal struct NativeFontTag { }
    }
}

namespace Native.Form
{
    internal partial class NativeForm
    {
        internal struct NativeFormTag { }
    }
}

namespace Native.Image
{
    internal partial class NativeImage
    {
        internal struct NativeImageTag { }
    }
}

namespace Native.Object
{
    internal partial class NativeObject
    {
        internal struct NativeObjectTag { }
    }
}

namespace Native.Page
{
    internal partial class NativePage
    {
        internal struct NativePageTag { }
    }
}

namespace Native.Stream
{
    internal partial class NativeStream
    {
        internal struct NativeStreamTag { }
    }
}

namespace Native.Text
{
    internal partial class NativeText
    {
        internal struct NativeTextTag { }
    }
}
