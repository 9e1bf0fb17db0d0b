using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview of an elliptic connection point drawn by the two ends of one axis and a half axis point: the axis is
/// the width and the X axis, its middle the centre, and the half axis point gives half the height, its distance from
/// the axis. Written from its caller (Eldeza.CadProjectDemo.Commands's ConnectionPointCommandBase).
/// </summary>
public sealed class EllipseByAxisAndHalfAxisConnectionPointJigRepresentation : ConnectionPointJigRepresentationBase
{
    public EllipseByAxisAndHalfAxisConnectionPointJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry)
    {
    }

    /// <inheritdoc />
    public override int ExpectedPointsCount => 3;

    /// <inheritdoc />
    protected override bool TryBuild(IReadOnlyList<Position3D> points, out ConnectionPointParameters result)
    {
        Vector3 axis = ToVector(points[0], points[1]);
        if (axis.IsZero())
        {
            result = default;
            return false;
        }

        Position3D center = Offset(points[0], Scale(axis, 0.5));
        double halfHeight = DistanceToLine(points[2], points[0], axis.Normalize());
        return TryCreate(PipeProfileType.Ellipse, center, axis, ToVector(points[0], points[2]),
            axis.Length(), 2 * halfHeight, out result);
    }
}
