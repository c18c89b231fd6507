/*
 * Offers three ways to capture screen pixels into a Bitmap: the whole screen with an optional
 * region pick, explicit x/y/width/height values, and a private Rectangle overload. A capturedImage
 * field can hold a result, and the class implements IDisposable because a Bitmap holds GDI+
 * resources.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using CyraNia.Utilities;

namespace Capture.Screens;

internal class ScreenCapture : IDisposable
{
    private Bitmap? capturedImage;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScreenCapture()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool IsTrustedAssembly(Assembly? assembly)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bitmap? CaptureScreen(bool selectRegion)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bitmap? Capture(int x, int y, int width, int height)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Bitmap? CaptureRegion(Rectangle region)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
    }
}
