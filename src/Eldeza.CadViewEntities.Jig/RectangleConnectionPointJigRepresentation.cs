using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview of a rectangular connection point drawn by three points: the first two are the ends of one side (the
/// width), the third gives the height, its distance from that side. Written from its caller (Eldeza.CadProjectDemo.Commands's
/// ConnectionPointCommandBase).
/// </summary>
public sealed class RectangleConnectionPointJigRepresentation : ConnectionPointJigRepresentationBase
{
    public RectangleConnectionPointJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry)
    {
    }

    /// <inheritdoc />
    public override int ExpectedPointsCount => 3;

    /// <inheritdoc />
    protected override bool TryBuild(IReadOnlyList<Position3D> points, out ConnectionPointParameters result)
    {
        Vector3 side = ToVector(points[0], points[1]);
        Vector3 toThird = ToVector(points[0], points[2]);
        if (side.IsZero())
        {
            result = default;
            return false;
        }

        Vector3 xAxis = side.Normalize();
        double height = DistanceToLine(points[2], points[0], xAxis);
        // The centre: half the side from the first point, then half the height towards the third point's side.
        Vector3 heightAxis = xAxis.CrossProduct(toThird).CrossProduct(xAxis).NormalizeIfNotZero();
        Position3D center = Offset(Offset(points[0], Scale(side, 0.5)), Scale(heightAxis, height / 2));
        return TryCreate(PipeProfileType.Rect, center, side, toThird, side.Length(), height, out result);
    }
}
