/*
 * Projects 3D world positions into ZAxisProjection.Plane, computing the world-to-plane transform
 * and the origin offset once and reusing both on every call.
 */
using Eldeza.Geometry;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public readonly partial struct WorldToZPlaneProjection
{
    private readonly TransformationMatrix _worldToPlaneTransform;
    private readonly Position3D _originTranslation;

    public WorldToZPlaneProjection()
    {
        _worldToPlaneTransform = ZAxisProjection.Plane.Normal.WorldToPlane();
        // default(WorldToZPlaneProjection) skips this constructor, so both fields stay zeroed.
        _originTranslation = GetProjectionInPlane( Position3D.Zero, _worldToPlaneTransform, ZAxisProjection.Plane.Origin );
    }

    public Position3D GetProjectionInPlane( in Position3D position ) =>
        GetProjectionInPlane( _originTranslation, _worldToPlaneTransform, position );
}
