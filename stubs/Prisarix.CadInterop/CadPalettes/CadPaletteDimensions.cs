// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the size of a palette.
namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Width and height of a palette's client area, in device pixels.
    /// </summary>
    public readonly record struct CadPaletteDimensions(int Width, int Height);
}
