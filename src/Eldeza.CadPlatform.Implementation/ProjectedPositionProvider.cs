/*
 * Maps points between display coordinates (DCS) and world coordinates (WCS) for documents whose
 * view has projection turned on. Every public method first resolves the document's database id to
 * a view id, then to a view-data cache entry. It only proceeds when that entry exists and its
 * show-projection flag is set; otherwise it returns false with a default output. A fresh
 * ProjectionTransformationService built over the entry performs each conversion, so no geometry is
 * cached between calls. The projected-point methods chain these steps: convert the last and raw
 * DCS points to WCS, restore height along the camera direction, optionally snap to one axis, and
 * convert the result back to DCS.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.MeshGeometry;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadPlatform.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed partial class ProjectedPositionProvider : IProjectedPositionProvider
{
    /// <summary>
    /// Maps a document's database id to the id of the view that shows it.
    /// </summary>
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    /// <summary>
    /// Per-view data keyed by untyped view id; its entries supply the show-projection flag and the
    /// projection matrix.
    /// </summary>
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;

    public ProjectedPositionProvider(IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache)
    {
        ThrowIf.Argument.IsNull(documentContainer);
        ThrowIf.Argument.IsNull(dwgViewDataCache);
        _dwgViewDataCache = dwgViewDataCache;
        _documentContainer = documentContainer;
    }

    /// <summary>
    /// Input that is not from the mouse gives false; ortho points use the plain rotation-only
    /// mapping, and all other mouse points are grounded to zero Z.
    /// </summary>
    public bool TryTransformPositionDcsToWcsWithGrounding(in Position3D position,
        PointHistory pointHistory, CadDocumentCookie document, out Position3D transformedPosition)
    {
        // The null check runs before the point history is inspected, so a null document throws
        // even for non-mouse input.
        ThrowIf.Argument.IsNull(document);

        if (pointHistory.IsNotMouseInput())
        {
            transformedPosition = default;
            return false;
        }

        if (pointHistory.IsOrthoPoint())
            return TryTransformPositionDcsToWcs(in position, document, out transformedPosition);
        
        return TryTransformPositionDcsToWcsWithGrounding(in position, document, out transformedPosition);
    }
    
    /// <summary>
    /// Applies only the inverse camera rotation, so the DCS point keeps its depth information
    /// instead of being dropped onto the ground plane.
    /// </summary>
    public bool TryTransformPositionDcsToWcs(in Position3D position,
        CadDocumentCookie document, out Position3D transformedPosition)
    {
        ThrowIf.Argument.IsNull(document);

        // A found cache entry with projection switched off still yields false, exactly as a
        // missing entry does.
        if (TryFindCorrespondingISpaceDwgViewDataCacheEntry(document, out var viewDataCacheEntry)
            && viewDataCacheEntry.GetShowProjection())
        {
            transformedPosition = DcsToWcs(in position, viewDataCacheEntry);
            return true;
        }

        transformedPosition = default;
        return false;
    }

    public bool TryTransformPositionWcsToDcs(in Position3D position,
        CadDocumentCookie document, out Position3D transformedPosition)
    {
        ThrowIf.Argument.IsNull(document);

        if (TryFindCorrespondingISpaceDwgViewDataCacheEntry(document, out var viewDataCacheEntry)
            && viewDataCacheEntry.GetShowProjection())
        {
            transformedPosition = WcsToDcs(in position, viewDataCacheEntry);
            return true;
        }

        transformedPosition = default;
        return false;
    }

    /// <summary>
    /// Unlike the plain variant, the result is the world point with zero Z that the service reports
    /// as projecting onto the given display point.
    /// </summary>
    public bool TryTransformPositionDcsToWcsWithGrounding(in Position3D position,
        CadDocumentCookie documentCookie, out Position3D transformedPosition)
    {
        ThrowIf.Argument.IsNull(documentCookie);

        if (TryFindCorrespondingISpaceDwgViewDataCacheEntry(documentCookie, out var viewDataCacheEntry)
            && viewDataCacheEntry.GetShowProjection())
        {
            transformedPosition = DcsToWcsWithGrounding(in position, viewDataCacheEntry);
            return true;
        }

        transformedPosition = default;
        return false;
    }
    
    /// <summary>
    /// Mirrors the DCS-to-WCS overload above: non-mouse input fails, ortho points skip grounding,
    /// and the rest use the full projection.
    /// </summary>
    public bool TryTransformPositionWcsToDcsWithGrounding(in Position3D position,
        PointHistory pointHistory, CadDocumentCookie document, out Position3D transformedPosition)
    {
        ThrowIf.Argument.IsNull(document);

        if (pointHistory.IsNotMouseInput())
        {
            transformedPosition = default;
            return false;
        }

        if (pointHistory.IsOrthoPoint())
            return TryTransformPositionWcsToDcs(in position, document, out transformedPosition);

        return TryTransformPositionWcsToDcsWithGrounding(in position, document, out transformedPosition);
    }

    public bool TryTransformPositionWcsToDcsWithGrounding(in Position3D position,
        CadDocumentCookie document, out Position3D transformedPosition)
    {
        ThrowIf.Argument.IsNull(document);

        if (TryFindCorrespondingISpaceDwgViewDataCacheEntry(document, out var viewDataCacheEntry)
            && viewDataCacheEntry.GetShowProjection())
        {
            transformedPosition = WcsToDcsWithGrounding(in position, viewDataCacheEntry);
            return true;
        }

        transformedPosition = default;
        return false;
    }

    private static Position3D DcsToWcsWithGrounding(in Position3D dcsPosition,
        IDataCacheEntry<ISpaceDwgViewData> dataCacheEntry)
    {
        // The service is rebuilt on every call from the current cache entry, so a changed view is
        // picked up immediately.
        var projectionTransformationService = new ProjectionTransformationService(dataCacheEntry);
        return projectionTransformationService.GetPreimageWithZeroZ(dcsPosition);
    }

    private static Position3D WcsToDcsWithGrounding(in Position3D wcsPosition,
        IDataCacheEntry<ISpaceDwgViewData> dataCacheEntry)
    {
        var projectionTransformationService = new ProjectionTransformationService(dataCacheEntry);
        // The grounded WCS-to-DCS direction is simply the service's full projection transform.
        return projectionTransformationService.Transform(wcsPosition);
    }

    private static Position3D DcsToWcs(in Position3D dcsPosition,
        IDataCacheEntry<ISpaceDwgViewData> dataCacheEntry)
    {
        var projectionTransformationService = new ProjectionTransformationService(dataCacheEntry);
        return projectionTransformationService.InverseCameraRotation(dcsPosition);
    }

    private bool TryFindCorrespondingISpaceDwgViewDataCacheEntry(CadDocumentCookie document,
        [MaybeNullWhen(false)] out IDataCacheEntry<ISpaceDwgViewData> dataCacheEntry)
    {
        // Set first so the out parameter is null on the early return when no view is mapped.
        dataCacheEntry = null;

        if (!_documentContainer.TryGetViewId(document.Database.Id, out var viewId))
            return false;

        // The non-null assertion relies on TryGetViewId having returned true; the cache is keyed
        // by the untyped form of the view id.
        if (!_dwgViewDataCache.TryGetCacheEntry(viewId!.AsUntyped(), out dataCacheEntry))
            return false;

        return true;
    }

    /// <summary>
    /// Returns false and a default point when projection is off or any conversion step fails; on
    /// success the point comes back in DCS.
    /// </summary>
    public bool TryGetProjectedPoint(CadDocumentCookie documentCookie, in Position3D lastPoint,
        in Position3D rawPoint, in Vector3 cameraDir, out Position3D projectedPoint)
    {
        ThrowIf.Argument.IsNull(documentCookie);

        projectedPoint = new Position3D();

        // This early check fails fast, but every later step repeats the lookup and flag check on
        // its own.
        if (!ShowProjection(documentCookie))
            return false;

        if (!TryGetWcsPositionWithRestoredHeight(documentCookie, in lastPoint, in rawPoint, out var wcsPoint))
            return false;

        // The caller's camera direction, not the one taken from the matrix, decides whether the
        // final mapping is grounded.
        if (!TryGetDcsPositionWithViewCameraRotation(documentCookie, in wcsPoint, in cameraDir, out projectedPoint))
            return false;

        return true;
    }

    /// <summary>
    /// Like TryGetProjectedPoint, but the WCS point is first locked to the world axis closest to
    /// the mouse movement.
    /// </summary>
    public bool TryGetOrthoSnappedProjectedPoint(CadDocumentCookie documentCookie,
        in Position3D lastPoint, in Position3D rawPoint, in Vector3 cameraDir, out Position3D result)
    {
        ThrowIf.Argument.IsNull(documentCookie);
        
        result = new Position3D();

        if (!ShowProjection(documentCookie))
            return false;

        if (!TryCalculateOrthoSnappedWcsPosition(documentCookie, in lastPoint, in rawPoint,
                out var orthoSnappedWcsPoint))
            return false;

        if (!TryGetDcsPositionWithViewCameraRotation(documentCookie, in orthoSnappedWcsPoint, in cameraDir, out result))
            return false;

        return true;
    }

    private bool ShowProjection(CadDocumentCookie currentDocument)
        => TryFindCorrespondingISpaceDwgViewDataCacheEntry(currentDocument, out var viewDataCacheEntry)
           && viewDataCacheEntry.GetShowProjection();

    /// <summary>
    /// Combines the last point mapped by rotation only, the raw point grounded to zero Z, and the
    /// camera direction derived from the projection matrix.
    /// </summary>
    private bool TryGetWcsPositionWithRestoredHeight(CadDocumentCookie currentDocument,
        in Position3D lastPoint, in Position3D rawPoint, out Position3D wcsPointWithRestoredHeight)
    {
        wcsPointWithRestoredHeight = new Position3D();

        if (!TryTransformPositionDcsToWcs(in lastPoint, currentDocument, out var wcsLastPoint))
            return false;

        if (!TryTransformPositionDcsToWcsWithGrounding(in rawPoint, currentDocument, out var wcsRawPoint))
            return false;

        // The cache's projection matrix is treated as the WCS-to-DCS transform and is inverted
        // below to recover the view direction.
        if (!TryGetProjectionMatrix(currentDocument, out var wcsToDcsMatrix))
            return false;

        var cameraDirection = GetCameraDirection(in wcsToDcsMatrix);

        wcsPointWithRestoredHeight = GetWcsPointWithRestoredHeight(in wcsLastPoint, in wcsRawPoint,
            in cameraDirection);

        return true;

    }
    
    /// <summary>
    /// Inverts the WCS-to-DCS matrix and uses the Z axis of the result as the camera direction in
    /// world space.
    /// </summary>
    private static Vector3 GetCameraDirection(in TransformationMatrixStruct wcsToDcsMatrix)
    {
        var dcsToWcsMatrix = wcsToDcsMatrix.Inverse();
        var viewCameraDirection = dcsToWcsMatrix.ZAxis();
        return viewCameraDirection;
    }

    /// <summary>
    /// Identifies the world axis that SelectAxis picks for ortho snapping.
    /// </summary>
    private enum CoordinateAxis
    {
        X,
        Y,
        Z
    }

    /// <summary>
    /// Applies the same lookup and show-projection gating as the transform methods, with a default
    /// matrix on failure.
    /// </summary>
    private bool TryGetProjectionMatrix(CadDocumentCookie documentCookie,
        out TransformationMatrixStruct projectionMatrix)
    {
        if (TryFindCorrespondingISpaceDwgViewDataCacheEntry(documentCookie, out var viewDataCacheEntry)
            && viewDataCacheEntry.GetShowProjection())
        {
            projectionMatrix = viewDataCacheEntry.GetProjectionTransformationMatrix();
            return true;
        }

        projectionMatrix = default;
        return false;
    }

    /// <summary>
    /// Drops the Z component of each matrix axis and picks the axis whose grounded direction lies
    /// closest to the mouse movement; an axis that grounds to a zero vector is excluded.
    /// </summary>
    private static CoordinateAxis SelectAxis(in TransformationMatrixStruct wcsToDcsMatrix,
        in Position3D lastPoint, in Position3D rawPoint)
    {
        var gXAxis = Ground(wcsToDcsMatrix.XAxis());
        var gYAxis = Ground(wcsToDcsMatrix.YAxis());
        var gZAxis = Ground(wcsToDcsMatrix.ZAxis());

        // The difference of the two points exactly as passed in, including Z; the caller passes
        // the DCS points here, not the WCS ones.
        var gMouseDirection = rawPoint.Subtract(lastPoint);

        var xAxisIsZero = gXAxis.IsZero();
        var yAxisIsZero = gYAxis.IsZero();
        var zAxisIsZero = gZAxis.IsZero();

        // NaN marks an excluded axis; every comparison with NaN is false, so the selection falls
        // to the second option of that comparison.
        var distFromGMouseDirectionToXAxis =
            xAxisIsZero ? double.NaN : DistanceToAxis(in gMouseDirection, in gXAxis);
        var distFromGMouseDirectionToYAxis =
            yAxisIsZero ? double.NaN : DistanceToAxis(in gMouseDirection, in gYAxis);
        var distFromGMouseDirectionToZAxis =
            zAxisIsZero ? double.NaN : DistanceToAxis(in gMouseDirection, in gZAxis);

        // With X excluded only Y and Z compete; equal distances choose Z, and if Z is also
        // excluded the NaN comparison also yields Z.
        if (xAxisIsZero)
            return distFromGMouseDirectionToYAxis < distFromGMouseDirectionToZAxis
                ? CoordinateAxis.Y
                : CoordinateAxis.Z
                ;

        if (yAxisIsZero)
            return distFromGMouseDirectionToXAxis < distFromGMouseDirectionToZAxis
                ? CoordinateAxis.X
                : CoordinateAxis.Z
                ;

        if (zAxisIsZero)
            return distFromGMouseDirectionToXAxis < distFromGMouseDirectionToYAxis
                ? CoordinateAxis.X
                : CoordinateAxis.Y
                ;

        // All three axes remain. For example, distances X 0.2, Y 0.5 and Z 0.1 pass the X-before-Y
        // test and then lose to Z, giving Z; ties go to the later axis.
        if (distFromGMouseDirectionToXAxis < distFromGMouseDirectionToYAxis)
            return distFromGMouseDirectionToXAxis < distFromGMouseDirectionToZAxis
                ? CoordinateAxis.X
                : CoordinateAxis.Z
                ;
        
        return distFromGMouseDirectionToYAxis < distFromGMouseDirectionToZAxis
            ? CoordinateAxis.Y
            : CoordinateAxis.Z
            ;
    }

    /// <summary>
    /// Projects a vector onto the XY plane by zeroing its Z component.
    /// </summary>
    private static Vector3 Ground(in Vector3 position)
        => new(position.X, position.Y, 0.0);

    /// <summary>
    /// Returns false if any conversion or the matrix lookup fails; otherwise the result is in WCS.
    /// </summary>
    private bool TryCalculateOrthoSnappedWcsPosition(CadDocumentCookie currentDocument,
        in Position3D lastPoint, in Position3D rawPoint, out Position3D orthoSnappedWcsPoint)
    {
        orthoSnappedWcsPoint = default;

        if (!TryGetWcsPositionWithRestoredHeight(currentDocument, in lastPoint, in rawPoint,
                out var wcsRawPointWithRestoredHeight))
            return false;

        // The WCS last point is computed again here because the height-restoring step does not
        // return it.
        if (!TryTransformPositionDcsToWcs(in lastPoint, currentDocument, out var wcsLastPoint))
            return false;

        if (!TryGetProjectionMatrix(currentDocument, out var wcsToDcsMatrix))
            return false;

        // The axis is chosen from the raw DCS inputs, while the snapping below uses the WCS
        // points.
        var maxDirToAxisIdx = SelectAxis(wcsToDcsMatrix, in lastPoint, in rawPoint);

        // X and Y snaps take one coordinate from the height-restored raw point and the rest from
        // the last point; Z snapping also receives the DCS points and the matrix.
        orthoSnappedWcsPoint = maxDirToAxisIdx switch
        {
            CoordinateAxis.X => OrthoSnappedX(wcsLastPoint, wcsRawPointWithRestoredHeight),
            CoordinateAxis.Y => OrthoSnappedY(wcsLastPoint, wcsRawPointWithRestoredHeight),
            CoordinateAxis.Z => OrthoSnappedZ(in lastPoint, in rawPoint, wcsLastPoint,
                wcsRawPointWithRestoredHeight, wcsToDcsMatrix),
            _ => throw new ArgumentOutOfRangeException()
        };

        return true;
    }

    /// <summary>
    /// For a last point (1,2,3) and a restored raw point (5,7,9), the result is (5,2,3).
    /// </summary>
    private static Position3D OrthoSnappedX(
        in Position3D wcsLastPoint,
        in Position3D wcsRawPointWithRestoredHeight
    ) => new(wcsRawPointWithRestoredHeight.X, wcsLastPoint.Y, wcsLastPoint.Z);
    
    /// <summary>
    /// For the same inputs the result is (1,7,3).
    /// </summary>
    private static Position3D OrthoSnappedY(
        in Position3D wcsLastPoint,
        in Position3D wcsRawPointWithRestoredHeight
    ) => new(wcsLastPoint.X, wcsRawPointWithRestoredHeight.Y, wcsLastPoint.Z);

    /// <summary>
    /// A camera direction that is not parallel to world Z gets the full grounded projection; a
    /// straight-down view uses the plain WCS-to-DCS mapping instead.
    /// </summary>
    private bool TryGetDcsPositionWithViewCameraRotation(CadDocumentCookie documentCookie,
        in Position3D wcsPoint, in Vector3 viewCameraDirection, out Position3D dcsPosition)
    {
        if (!viewCameraDirection.IsParallel(Vector3.ZAxis))
            return TryTransformPositionWcsToDcsWithGrounding(in wcsPoint, documentCookie,
                out dcsPosition);

        return TryTransformPositionWcsToDcs(in wcsPoint, documentCookie, out dcsPosition);
    }

    /// <summary>
    /// The explicit interface members only forward to the public methods, so interface and direct
    /// callers get identical behaviour.
    /// </summary>
    bool IProjectedPositionProvider.TryTransformPositionDcsToWcs(in Position3D position,
        CadDocumentCookie document, out Position3D transformedPosition)
        => TryTransformPositionDcsToWcs(in position, document, out transformedPosition);

    bool IProjectedPositionProvider.TryTransformPositionWcsToDcs(in Position3D position,
        CadDocumentCookie document, out Position3D transformedPosition)
        => TryTransformPositionWcsToDcs(in position, document, out transformedPosition);

    bool IProjectedPositionProvider.TryTransformPositionWcsToDcsWithGrounding(in Position3D position,
        CadDocumentCookie document, out Position3D transformedPosition)
        => TryTransformPositionWcsToDcsWithGrounding(in position, document, out transformedPosition);

    bool IProjectedPositionProvider.TryTransformPositionWcsToDcsWithGrounding(in Position3D position,
        PointHistory pointHistory, CadDocumentCookie document, out Position3D transformedPosition)
        => TryTransformPositionWcsToDcsWithGrounding(in position, pointHistory, document, out transformedPosition);

    bool IProjectedPositionProvider.TryTransformPositionDcsToWcsWithGrounding(in Position3D position,
        CadDocumentCookie documentCookie, out Position3D transformedPosition)
        => TryTransformPositionDcsToWcsWithGrounding(in position, documentCookie, out transformedPosition);

    bool IProjectedPositionProvider.TryTransformPositionDcsToWcsWithGrounding(in Position3D position,
        PointHistory pointHistory,
        CadDocumentCookie document, out Position3D transformedPosition)
        => TryTransformPositionDcsToWcsWithGrounding(in position, pointHistory, document, out transformedPosition);

    bool IProjectedPositionProvider.TryGetOrthoSnappedProjectedPoint(CadDocumentCookie documentCookie,
        in Position3D lastPoint, in Position3D rawPoint, in Vector3 cameraDir, out Position3D result)
        => TryGetOrthoSnappedProjectedPoint(documentCookie, lastPoint, rawPoint, cameraDir, out result);

    bool IProjectedPositionProvider.TryGetProjectedPoint(CadDocumentCookie documentCookie,
        in Position3D lastPoint, in Position3D rawPoint, in Vector3 cameraDir, out Position3D projectedPoint)
        => TryGetProjectedPoint(documentCookie, lastPoint, rawPoint, cameraDir, out projectedPoint);
}
