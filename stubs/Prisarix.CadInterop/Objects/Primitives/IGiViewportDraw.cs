// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's viewport drawing context.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// What the host hands an entity to draw itself in one viewport.
    /// </summary>
    public interface IGiViewportDraw
    {
        IGiViewportGeometry Geometry();

        IGiViewport Viewport();

        IGiSubEntityTraits SubEntityTraits();
    }
}
