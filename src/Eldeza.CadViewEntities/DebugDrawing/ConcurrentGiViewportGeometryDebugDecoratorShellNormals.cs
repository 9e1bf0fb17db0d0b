/*
 * Decides whether viewport geometry gets triangle-normal debug drawing and, if so, how long the
 * normals should be for the current view. Decorate wraps the geometry in
 * GiViewportGeometryWithShellNormals only when ShowNormals is on and the view representation is
 * not showing its projection. That is the opposite projection condition from the bounding-box
 * decorator. The wrapper receives a scale factor built from the viewport's pixel density at the
 * camera target and the DWG scale of the view's data entry.
 */
using Eldeza.CadCommands;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.CadViewEntities.DebugDrawing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal class ConcurrentGiViewportGeometryDebugDecoratorShellNormals : IConcurrentGiViewportGeometryDebugDecorator
{
    private readonly IConcurrentDebugDrawingConfigurator _concurrentDebugDrawingConfigurator;

    public ConcurrentGiViewportGeometryDebugDecoratorShellNormals(IConcurrentDebugDrawingConfigurator concurrentDebugDrawingConfigurator)
    {
        ThrowIf.Argument.IsNull(concurrentDebugDrawingConfigurator);
        _concurrentDebugDrawingConfigurator = concurrentDebugDrawingConfigurator;
    }

    public IGiViewportGeometry Decorate(IGiViewportGeometry viewportGeometry, IGiViewport viewport, IGiSubEntityTraits subEntityTraits, IViewRepresentation viewRepresentation)
    {
        ThrowIf.Argument.IsNull(viewportGeometry);
        ThrowIf.Argument.IsNull(viewport);
        ThrowIf.Argument.IsNull(subEntityTraits);
        ThrowIf.Argument.IsNull(viewRepresentation);
        if (_concurrentDebugDrawingConfigurator.NormalDrawingSettings.ShowNormals is false || viewRepresentation.GetShowProjection())
            return viewportGeometry;
        // GetDwgScaleOrDefault yields a PositiveScalar, which becomes the divisor in
        // CalculateViewportScaleFactor.
        var scale = viewRepresentation.DwgViewDataEntry.GetDwgScaleOrDefault();
        return new GiViewportGeometryWithShellNormals(viewportGeometry, subEntityTraits, _concurrentDebugDrawingConfigurator, CalculateViewportScaleFactor(viewport, scale));
    }

    /// <summary>
    /// Takes the larger of the two pixels-per-meter values at the camera target and divides it by
    /// the DWG scale. For example, 200 and 150 px/m with scale 50 give 200 / 50 = 4.
    /// </summary>
    private static double CalculateViewportScaleFactor(IGiViewport viewport, PositiveScalar dwgScale)
    {
        var viewportCameraPixelSize = viewport.GetNumPixelsInUnitSquare(viewport.GetCameraTarget(), usePerspective: true);
        // When both values are zero the division would give 0, which the wrapper's constructor
        // rejects, so 1 is returned instead.
        if (viewportCameraPixelSize.Item1.Equals(Prisarix.Common.InternationalSystemOfUnits.ScalarPerMeter.Zero) && viewportCameraPixelSize.Item2.Equals(Prisarix.Common.InternationalSystemOfUnits.ScalarPerMeter.Zero))
        {
            return 1;
        }

        return Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.ScalarPerMeter.ValueInScalarPerMeter(Prisarix.Common.InternationalSystemOfUnits.ScalarPerMeter.Max(viewportCameraPixelSize.Item1, viewportCameraPixelSize.Item2)) / dwgScale;
    }
}
