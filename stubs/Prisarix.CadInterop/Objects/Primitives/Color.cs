// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an entity colour.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A colour by its red, green and blue parts and how it applies.
    /// </summary>
    public readonly record struct Color(byte R, byte G, byte B, ColorMode Mode = ColorMode.ByColor)
    {
        /// <summary>The red part (<see cref="R" />).</summary>
        public byte Red => R;

        /// <summary>The green part (<see cref="G" />).</summary>
        public byte Green => G;

        /// <summary>The blue part (<see cref="B" />).</summary>
        public byte Blue => B;
    }
}
