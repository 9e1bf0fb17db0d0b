/*
 * Declares try-style conversions of a Position3D between DCS and WCS within a given document, and
 * projection of a raw point against a last point and a camera direction. Each member returns
 * whether it succeeded and puts the computed position in its out parameter.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadPlatform.Implementation;

public interface IProjectedPositionProvider
{
    bool TryTransformPositionDcsToWcs(in Position3D position, CadDocumentCookie document, out Position3D transformedPosition);

    bool TryTransformPositionWcsToDcs(in Position3D position, CadDocumentCookie document, out Position3D transformedPosition);

    bool TryTransformPositionWcsToDcsWithGrounding(in Position3D position, CadDocumentCookie document, out Position3D transformedPosition);

    /// <summary>
    /// Differs from the overload above only by the extra PointHistory argument.
    /// </summary>
    bool TryTransformPositionWcsToDcsWithGrounding(in Position3D position, PointHistory pointHistory, CadDocumentCookie document, out Position3D transformedPosition);

    bool TryTransformPositionDcsToWcsWithGrounding(in Position3D position, CadDocumentCookie documentCookie, out Position3D transformedPosition);

    /// <summary>
    /// Like the overload above, this one adds only a PointHistory argument.
    /// </summary>
    bool TryTransformPositionDcsToWcsWithGrounding(in Position3D position, PointHistory pointHistory, CadDocumentCookie document, out Position3D transformedPosition);

    /// <summary>
    /// Takes the same arguments as TryGetProjectedPoint below, in the same order.
    /// </summary>
    bool TryGetOrthoSnappedProjectedPoint(CadDocumentCookie documentCookie, in Position3D lastPoint, in Position3D rawPoint, in Vector3 cameraDir, out Position3D result);

    bool TryGetProjectedPoint(CadDocumentCookie documentCookie, in Position3D lastPoint, in Position3D rawPoint, in Vector3 cameraDir, out Position3D projectedPoint);
}
