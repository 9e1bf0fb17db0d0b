/*
 * Resolves the result of a point prompt to its final position. The osnap result on picked entities
 * is tried first, then the DCS to WCS transform with grounding; if both fail, the position is
 * returned unchanged.
 */
using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform.Implementation.Services;

public static class IConcurrentSpaceRigidViewEntity2DViewOsnapProviderExtensions
{
    public static Position3D UnwrapOsnapOrTransformPositionDcsToWcs(this IConcurrentSpaceRigidViewEntity2DViewOsnapProvider entity2DViewOsnapProvider,
        double dwgScale, IProjectedPositionProvider projectedPositionProvider,
        in Position3D position, MonitorData monitorData, CadDocumentCookie documentCookie)
    {
        Guard.ThrowIf.Argument.IsNull(entity2DViewOsnapProvider);
        Guard.ThrowIf.Argument.IsNull(projectedPositionProvider);
        Guard.ThrowIf.Argument.IsNull(documentCookie);

        if (monitorData.TryGetOsnappedPointIfSnaped(out CadPoint3D cadOsnappedPoint))
        {
            // Picked entities are tried in order, and the first one for which the provider returns
            // an osnap point wins. If there are no picked entities or none match, the transform
            // below runs.
            foreach (ObjectId pickedEntityId in monitorData.PickedEntities.ToReadOnly())
            {
                // The snapped CAD point is converted with the reciprocal of dwgScale, for example
                // 0.001 for a scale of 1000. This matches how point prompts convert their results.
                Position3D osnappedPointInDwg = cadOsnappedPoint.ToPoint(1.0 / dwgScale);
                if (entity2DViewOsnapProvider.TryGetOsnapPoint(pickedEntityId, osnappedPointInDwg, out Position3D osnapPoint))
                {
                    return osnapPoint;
                }
            }
        }

        var pointHistory = monitorData.PointHistory;
        if (projectedPositionProvider.TryTransformPositionDcsToWcsWithGrounding(position, pointHistory,
            documentCookie, out Position3D transformedPosition))
        {
            return transformedPosition;
        }

        // If neither step succeeds, the position is returned exactly as given.
        return position;
    }
}
