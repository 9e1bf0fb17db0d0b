// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the rectangle a palette set's control bar is restored in.
namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Position and size of a restored control bar, in device pixels. An empty rectangle leaves
    /// the bar the size it has and lets the host place it by the orientation alone.
    /// </summary>
    public readonly record struct CadPaletteRect(int Left, int Top, int Width, int Height)
    {
        public bool IsEmpty => Width <= 0 || Height <= 0;

        /// <summary>
        /// The empty rectangle: the host keeps the bar's size and docks it by the orientation.
        /// </summary>
        public static CadPaletteRect CreateDefault() => default;
    }
}
