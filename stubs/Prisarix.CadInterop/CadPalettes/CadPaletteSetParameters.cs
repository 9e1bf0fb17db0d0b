// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the settings a palette set is created with.
namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Buttons and size (in device pixels) of a new palette set.
    /// </summary>
    public sealed class CadPaletteSetParameters
    {
        public bool EnableHideButton { get; init; }

        public bool EnablePropertiesButton { get; init; }

        public bool EnableRolling { get; init; }

        public int Width { get; init; }

        public int Height { get; init; }
    }
}
