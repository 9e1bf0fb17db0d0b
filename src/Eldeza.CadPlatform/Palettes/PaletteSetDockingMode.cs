/*
 * Dock sides, numbered as powers of two: 1, 2, 4, 8.
 */
namespace Eldeza.CadPlatform.Palettes
{
    public enum PaletteSetDockingMode
    {
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8
    }
}
