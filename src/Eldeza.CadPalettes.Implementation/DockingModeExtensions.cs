/*
 * Adds one extra docking side to an existing docking mode by bitwise OR, so repeating a side
 * leaves the mode unchanged. Values other than the four sides throw ArgumentOutOfRangeException.
 * The cached factory uses it to fold a set's additional docking modes into its default one.
 */
using Eldeza.CadPlatform.Palettes;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPalettes.Implementation;

internal static class DockingModeExtensions
{
    internal static DockingMode AppendToDockingMode(this DockingMode currentDockingMode, PaletteSetDockingMode additionalDockingMode)
    {
        return additionalDockingMode switch
        {
            PaletteSetDockingMode.Left => currentDockingMode | DockingMode.Left,
            PaletteSetDockingMode.Right => currentDockingMode | DockingMode.Right,
            PaletteSetDockingMode.Top => currentDockingMode | DockingMode.Top,
            PaletteSetDockingMode.Bottom => currentDockingMode | DockingMode.Bottom,
            _ => throw new ArgumentOutOfRangeException(nameof(additionalDockingMode), additionalDockingMode, null),
        };
    }
}
