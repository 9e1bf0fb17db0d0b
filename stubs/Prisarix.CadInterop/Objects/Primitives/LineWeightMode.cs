// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how a line weight is given.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Whether a line weight is given by value, taken from the layer or the block, or the host's default.
    /// </summary>
    public enum LineWeightMode
    {
        Specified,
        ByLayer,
        ByBlock,
        Default
    }
}
