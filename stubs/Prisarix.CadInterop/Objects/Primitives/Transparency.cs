// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an entity transparency.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A transparency by its alpha, or taken from the layer or block.
    /// </summary>
    public readonly record struct Transparency(byte Alpha, ColorMode Mode = ColorMode.ByColor)
    {
        public static Transparency ByLayer() => new(0, ColorMode.ByLayer);

        public static Transparency ByBlock() => new(0, ColorMode.ByBlock);
    }
}
