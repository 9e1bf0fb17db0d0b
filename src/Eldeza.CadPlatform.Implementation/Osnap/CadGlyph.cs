/*
 * Adapts a platform snap glyph to the interop glyph interface. Both interop calls convert the
 * incoming interop environment through the factory and pass the rest of their arguments to the
 * wrapped glyph. Positioning through SetLocation and drawing through SubViewportDraw therefore
 * reach the same platform object.
 */
using Prisarix.CadInterop;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Osnap;

internal sealed class CadGlyph : IGlyph
{
    private readonly Eldeza.CadPlatform.Osnap.IGlyph _glyph;
    private readonly IConcurrentCadEnvironmentFactory _environmentFactory;

    internal CadGlyph(Eldeza.CadPlatform.Osnap.IGlyph glyph,
        IConcurrentCadEnvironmentFactory environmentFactory)
    {

        Guard.ThrowIf.Argument.IsNull(environmentFactory, "environmentFactory");
        Guard.ThrowIf.Argument.IsNull(glyph, "glyph");

        _glyph = glyph;
        _environmentFactory = environmentFactory;
    }

    public void SetLocation(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadPoint3D point)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, "cadEnvironment");

        var environment = _environmentFactory.Create(cadEnvironment);

        _glyph.SetLocation(environment, point);
    }

    /// <summary>
    /// viewportDraw is checked before the environment is converted and is passed on as is, so the
    /// platform glyph draws into the host's own viewport context.
    /// </summary>
    public void SubViewportDraw(Prisarix.CadInterop.CadEnvironment cadEnvironment, IGiViewportDraw viewportDraw)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, "cadEnvironment");
        Guard.ThrowIf.Argument.IsNull(viewportDraw, "viewportDraw");

        var environment = _environmentFactory.Create(cadEnvironment);

        _glyph.SubViewportDraw(environment, viewportDraw);
    }
}
