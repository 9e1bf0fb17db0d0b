// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how an entity colour applies.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The colour is the layer's, the block's, its own true colour or its own index colour.
    /// </summary>
    public enum ColorMode
    {
        ByLayer,
        ByBlock,
        ByColor,
        ByAci,
        Default
    }
}
