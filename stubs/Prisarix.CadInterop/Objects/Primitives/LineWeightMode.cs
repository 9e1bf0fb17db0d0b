// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how a line weight is given.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Whether a line weight is given by value or taken from the layer.
    /// </summary>
    public enum LineWeightMode
    {
        Specified,
        ByLayer
    }
}
