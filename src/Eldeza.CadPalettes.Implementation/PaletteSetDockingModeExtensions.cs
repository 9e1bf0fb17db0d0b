/*
 * Maps the four PaletteSetDockingMode sides one-to-one onto the interop docking mode and onto the
 * preferred orientation used when restoring a control bar. Any other value throws
 * ArgumentOutOfRangeException.
 */
using Eldeza.CadPlatform.Palettes;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPalettes.Implementation;

internal static class PaletteSetDockingModeExtensions
{
    /// <summary>
    /// Gives the seed docking mode for a set's default position, before any extra sides are ORed
    /// in.
    /// </summary>
    internal static DockingMode ToGateDockingMode(this PaletteSetDockingMode dockingMode)
    {
        return dockingMode switch
        {
            PaletteSetDockingMode.Left => DockingMode.Left,
            PaletteSetDockingMode.Right => DockingMode.Right,
            PaletteSetDockingMode.Top => DockingMode.Top,
            PaletteSetDockingMode.Bottom => DockingMode.Bottom,
            _ => throw new ArgumentOutOfRangeException(nameof(dockingMode), dockingMode, null),
        };
    }

    /// <summary>
    /// Gives the side on which a restored control bar is placed, matching the default position.
    /// </summary>
    internal static PaletteSetPreferredOrientation ToPreferredOrientation(this PaletteSetDockingMode dockingMode)
    {
        return dockingMode switch
        {
            PaletteSetDockingMode.Left => PaletteSetPreferredOrientation.Left,
            PaletteSetDockingMode.Right => PaletteSetPreferredOrientation.Right,
            PaletteSetDockingMode.Top => PaletteSetPreferredOrientation.Top,
            PaletteSetDockingMode.Bottom => PaletteSetPreferredOrientation.Bottom,
            _ => throw new ArgumentOutOfRangeException(nameof(dockingMode), dockingMode, null),
        };
    }
}
