using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview of an elliptic connection point drawn by its centre and two half axis points: the first half axis
/// point gives the X axis and half the width, the second half the height, its distance from the first half axis.
/// Written from its caller (Eldeza.CadProjectDemo.Commands's ConnectionPointCommandBase).
/// </summary>
public sealed class EllipseByCenterAndHalfAxisConnectionPointJigRepresentation : ConnectionPointJigRepresentationBase
{
    public EllipseByCenterAndHalfAxisConnectionPointJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry)
    {
    }

    /// <inheritdoc />
    public override int ExpectedPointsCount => 3;

    /// <inheritdoc />
    protected override bool TryBuild(IReadOnlyList<Position3D> points, out ConnectionPointParameters result)
    {
        Position3D center = points[0];
        Vector3 halfAxis = ToVector(center, points[1]);
        if (halfAxis.IsZero())
        {
            result = default;
            return false;
        }

        double halfHeight = DistanceToLine(points[2], center, halfAxis.Normalize());
        return TryCreate(PipeProfileType.Ellipse, center, halfAxis, ToVector(center, points[2]),
            2 * halfAxis.Length(), 2 * halfHeight, out result);
    }
}
