// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the marker a custom object snap mode draws.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.CustomOsnapMode
{
    /// <summary>
    /// Draws the snap marker: the location is set first, then the marker is drawn in the viewport.
    /// </summary>
    public interface IGlyph
    {
        void SetLocation(CadEnvironment cadEnvironment, CadPoint3D point);

        void SubViewportDraw(CadEnvironment cadEnvironment, IGiViewportDraw viewportDraw);
    }
}
