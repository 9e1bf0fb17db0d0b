/*
 * Glyph contract: SetLocation receives a point, and SubViewportDraw draws into a viewport.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Osnap
{
    public interface IGlyph
    {
        void SetLocation(CadEnvironment cadEnvironment, CadPoint3D point);
        void SubViewportDraw(CadEnvironment cadEnvironment, IGiViewportDraw viewportDraw);
    }
}
