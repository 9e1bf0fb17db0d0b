// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a graphics system marker.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Marks one drawn part (a subentity) of an entity, as the graphics system numbers them.
    /// </summary>
    public readonly record struct GsMarker(nint Value);
}
