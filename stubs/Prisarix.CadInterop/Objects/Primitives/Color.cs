// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an entity colour.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A colour by its red, green and blue parts and how it applies.
    /// </summary>
    public readonly record struct Color(byte R, byte G, byte B, ColorMode Mode = ColorMode.ByColor);
}
