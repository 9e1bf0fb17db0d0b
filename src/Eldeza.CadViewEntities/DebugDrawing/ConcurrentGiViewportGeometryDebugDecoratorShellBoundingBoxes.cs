/*
 * Decides, on each Decorate call, whether viewport geometry gets bounding-box debug drawing. When
 * the configurator's ShowBoundingBoxes switch and the view representation's projection flag are
 * both on, it wraps the geometry in GiViewportGeometryWithShellBoundingBoxes and hands over its
 * injected IProjectionBoundingBoxCalculator. Otherwise it returns the geometry untouched. The
 * attribute ties each instance to the lifetime scope that matches IProjectLifetimeTag.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using Eldeza.CadViewEntities.Projection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities.DebugDrawing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
internal class ConcurrentGiViewportGeometryDebugDecoratorShellBoundingBoxes : IConcurrentGiViewportGeometryDebugDecorator
{
    private readonly IConcurrentDebugDrawingConfigurator _concurrentDebugDrawingConfigurator;
    private readonly IProjectionBoundingBoxCalculator _boundingBoxCalculator;

    public ConcurrentGiViewportGeometryDebugDecoratorShellBoundingBoxes(IConcurrentDebugDrawingConfigurator concurrentDebugDrawingConfigurator,
                                                                        IProjectionBoundingBoxCalculator boundingBoxCalculator)
    {
        ThrowIf.Argument.IsNull(boundingBoxCalculator);
        ThrowIf.Argument.IsNull(concurrentDebugDrawingConfigurator);
        _concurrentDebugDrawingConfigurator = concurrentDebugDrawingConfigurator;
        _boundingBoxCalculator = boundingBoxCalculator;
    }

    public IGiViewportGeometry Decorate(IGiViewportGeometry viewportGeometry, IGiViewport viewport, IGiSubEntityTraits subEntityTraits, IViewRepresentation viewRepresentation)
    {
        ThrowIf.Argument.IsNull(viewportGeometry);
        ThrowIf.Argument.IsNull(viewRepresentation);
        // Both switches are read on every call, so toggling either one takes effect on the next
        // Decorate. The viewport and subEntityTraits arguments are neither checked nor used here.
        if (_concurrentDebugDrawingConfigurator.ShowBoundingBoxes is false || viewRepresentation.GetShowProjection() is false)
            return viewportGeometry;
        return new GiViewportGeometryWithShellBoundingBoxes(viewportGeometry, viewRepresentation, _boundingBoxCalculator);
    }
}
