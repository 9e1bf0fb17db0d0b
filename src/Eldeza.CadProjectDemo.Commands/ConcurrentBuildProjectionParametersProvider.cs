using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBuildProjectionParametersProvider : IConcurrentBuildProjectionParametersProvider
{
    /// <summary>
    /// Scale of 1 keeps drawing units unchanged when mapping back.
    /// </summary>
    private const double ReverseDwgScale = 1d;

    /// <summary>
    /// The projection is the camera of the drawing's active viewport: its world-to-eye matrix, and the viewport's
    /// display rectangle as the camera sees it, so the projection opens showing what the viewport showed. False when
    /// the viewport cannot be opened or its camera is not valid.
    /// </summary>
    public bool TryGetParametersFromDatabase(
        OpenCadObjectService openCadObjectService,
        CadDatabaseCookie cadDatabaseCookie,
        [MaybeNullWhen(false)] out BuildProjectionParameters projectionParameters)
    {
        Guard.ThrowIf.Argument.IsNull(openCadObjectService);
        Guard.ThrowIf.Argument.IsNull(cadDatabaseCookie);

        projectionParameters = null;
        if (!openCadObjectService.TryOpen<IDbViewportTableRecord>(cadDatabaseCookie.ActiveViewportId(), OpenMode.ForRead, out var activeViewport))
        {
            return false;
        }

        using var activeViewportCookie = activeViewport.ToCookie();
        if (!activeViewport.TryReadCameraGeometry(ReverseDwgScale, out var camera))
        {
            return false;
        }

        var upRight = camera.WorldToEye.Transform(camera.WcsUpRight).ToCadPoint(ReverseDwgScale);
        var downLeft = camera.WorldToEye.Transform(camera.WcsDownLeft).ToCadPoint(ReverseDwgScale);
        var zoomExtents = new DbExtents(
            new CadPoint3D(Math.Max(upRight.X, downLeft.X), Math.Max(upRight.Y, downLeft.Y), Math.Max(upRight.Z, downLeft.Z)),
            new CadPoint3D(Math.Min(upRight.X, downLeft.X), Math.Min(upRight.Y, downLeft.Y), Math.Min(upRight.Z, downLeft.Z)));
        projectionParameters = new BuildProjectionParameters(new ProjectionTransformationMatrix(camera.WorldToEye), zoomExtents);
        return true;
    }
}
