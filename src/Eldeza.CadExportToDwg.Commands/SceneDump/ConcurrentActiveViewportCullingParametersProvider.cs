/*
 * Builds culling parameters for the active viewport of a drawing database, but only when that
 * viewport's camera looks straight down. TryGetCullingParameters opens the active viewport record
 * for reading and reads its camera geometry, scaled by the reciprocal of the drawing scale. It
 * rejects any view that is not a top view, then turns the camera's two world corners into an
 * axis-aligned rectangle through BuildAxisAlignedRect. The outcome comes back as a status, and the
 * out parameter holds usable bounds only on Success.
 */
using Eldeza.CadViewDocuments.Projection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform.Cookies;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

/// <summary>
///     Создаёт экземпляры <see cref="ViewportCullingParameters" /> для активного вида сверху - безопасен при обращении из
///     различных потоков.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed class ConcurrentActiveViewportCullingParametersProvider : IConcurrentActiveViewportCullingParametersProvider
{
    /// <summary>
    ///     Создаёт экземпляр <see cref="ViewportCullingParameters" /> для активного видового экрана.
    /// </summary>
    /// <param name="openCadObjectService">Открывает объекты САПР.</param>
    /// <param name="cadDatabaseCookie">
    ///     База данных текущего чертежа.
    /// </param>
    /// <param name="dwgScale">Информация об масштабе экспортируемого чертежа.</param>
    /// <param name="cullingParameters">Выходное свойство с созданным экземпляром.</param>
    /// <returns>Состояние получения параметров отсечения.</returns>
    [SuppressMessage("Blocker Code Smell", "S3236:Caller information arguments should not be provided explicitly", Justification = "<Pending>")]
    public ActiveViewportCullingStatus TryGetCullingParameters(
        OpenCadObjectService openCadObjectService,
        CadDatabaseCookie cadDatabaseCookie,
        PositiveScalar dwgScale,
        out ViewportCullingParameters cullingParameters)
    {
        Guard.ThrowIf.Argument.IsNull(cadDatabaseCookie, nameof(cadDatabaseCookie));

        // Assigned first so that every early return leaves the out parameter set to a default
        // instance rather than unassigned.
        cullingParameters = new ViewportCullingParameters();

        ObjectId activeViewportId = cadDatabaseCookie.ActiveViewportId();
        // If the viewport record cannot be opened, the caller gets CameraUnavailable, the same
        // status as a failed camera read.
        if (!openCadObjectService.TryOpen<IDbViewportTableRecord>(activeViewportId, OpenMode.ForRead, out IDbViewportTableRecord? activeViewport))
            return ActiveViewportCullingStatus.CameraUnavailable;

        using CadObjectCookie<IDbViewportTableRecord> activeViewportTable = activeViewport.ToCookie();

        // Reciprocal of the drawing scale; for example, a scale of 100 passes 0.01 to the camera
        // read.
        double dwgRadScale = 1.0 / dwgScale;
        if (!activeViewport.TryReadCameraGeometry(dwgRadScale, out ViewportCameraGeometry camera))
            return ActiveViewportCullingStatus.CameraUnavailable;

        // The rectangle built below uses only X and Y, so any camera that is not a strict top view
        // yields NotTopView.
        if (!camera.IsStrictTopView)
            return ActiveViewportCullingStatus.NotTopView;

        // The corners need not be ordered: for up-right (10, 2) and down-left (4, 8),
        // BuildAxisAlignedRect returns bottom-left (4, 2) and up-right (10, 8), and Z is dropped.
        Position3D upRightWcs = camera.WcsUpRight;
        Position3D downLeftWcs = camera.WcsDownLeft;
        (Position2D wcsBottomLeft, Position2D wcsUpRight) = BuildAxisAlignedRect(in upRightWcs, in downLeftWcs);

        // The identity transformation goes with a rectangle that is already in world coordinates.
        cullingParameters = new ViewportCullingParameters(
            TransformationMatrix.Identity,
            wcsBottomLeft,
            wcsUpRight);

        return ActiveViewportCullingStatus.Success;
    }

    static (Position2D wcsBottomLeft, Position2D wcsUpRight) BuildAxisAlignedRect(
        in Position3D first,
        in Position3D second)
    {
        Meter left = Min(first.X, second.X);
        Meter right = Max(first.X, second.X);
        Meter bottom = Min(first.Y, second.Y);
        Meter top = Max(first.Y, second.Y);
        return (new Position2D(left, bottom), new Position2D(right, top));
    }

    static Meter Min(in Meter a, in Meter b)
    {
        // Unwraps both values to plain metres, takes the smaller one and wraps it back; Max below
        // does the same with the larger one.
        double valueA = ValueObjectsAccess.Meter.ValueInMeter(a);
        double valueB = ValueObjectsAccess.Meter.ValueInMeter(b);
        return ValueObjectsAccess.Meter.FromMeter(Math.Min(valueA, valueB));
    }

    static Meter Max(in Meter a, in Meter b)
    {
        double valueA = ValueObjectsAccess.Meter.ValueInMeter(a);
        double valueB = ValueObjectsAccess.Meter.ValueInMeter(b);
        return ValueObjectsAccess.Meter.FromMeter(Math.Max(valueA, valueB));
    }
}
