/*
 * Adapts a CAD viewport draw context to IGiViewportDraw. It returns the geometry and viewport
 * objects given to the constructor and wraps the CAD sub-entity traits with the line-type
 * converter.
 */
using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;

namespace Eldeza.CadViewEntities;

internal sealed class GiViewportDraw : IGiViewportDraw
{
    private readonly Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw _viewportDraw;
    private readonly IGiViewportGeometry _viewportGeometry;
    private readonly IGiViewport _viewport;
    private readonly ILineTypeToObjectIdConverter _lineTypeConverter;
    private GiSubEntityTraits? _giSubEntityTraits;

    internal GiViewportDraw(
        Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw viewportDraw,
        IGiViewportGeometry viewportGeometry,
        IGiViewport viewport,
        ILineTypeToObjectIdConverter lineTypeConverter)
    {
        Guard.ThrowIf.Argument.IsNull(lineTypeConverter);
        Guard.ThrowIf.Argument.IsNull(viewportDraw);
        Guard.ThrowIf.Argument.IsNull(viewportGeometry);
        Guard.ThrowIf.Argument.IsNull(viewport);

        _viewportDraw = viewportDraw;
        _viewportGeometry = viewportGeometry;
        _viewport = viewport;
        _lineTypeConverter = lineTypeConverter;
    }

    public IGiViewportGeometry ViewportGeometry()
    {
        return _viewportGeometry;
    }

    public IGiViewport Viewport()
    {
        return _viewport;
    }

    public IGiSubEntityTraits SubEntityTraits()
    {
        // Built on the first call from the CAD draw context's traits and cached, so every later
        // call returns the same wrapper. All four constructor arguments are checked for null, so
        // the wrapper always gets a converter.
        return _giSubEntityTraits ??= new GiSubEntityTraits(_viewportDraw.SubEntityTraits(), _lineTypeConverter);
    }
}
