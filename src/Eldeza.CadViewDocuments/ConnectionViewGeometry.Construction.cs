using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

internal sealed partial class ConnectionViewGeometry
{
    /// <summary>
    /// A slot's width as a share of the outline's smaller side.
    /// </summary>
    private const double SlotSizeRatio = 0.2;

    /// <summary>
    /// The outline of a connection of <paramref name="profileType"/> (height along X, width along
    /// Y, centred on the origin in the XY plane), cut by <paramref name="slotsCount"/> alignment
    /// slots (a rectangle takes one a side, four at most), each gap closed by a half circle turned
    /// inwards; its normal sticks out along Z by half the larger side.
    /// </summary>
    public ConnectionViewGeometry(PipeProfileType profileType, Length width, Length height, uint slotsCount)
    {
        Guard.ThrowIf.Argument.IsNull(width, nameof(width));
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));

        var slotSize = (Distance)(Meter.Min(width.Meter, height.Meter) * SlotSizeRatio);

        _holesCount = slotsCount;
        _profileContours = ProfileContour.Create(profileType, width, height, slotSize, slotsCount);
        _boundingBox = BoundingBox3D.None;

        ScaledNormal = new SpaceVector(Meter.Zero, Meter.Zero, Meter.Max(width.Meter, height.Meter) / 2);
        Slots = slotsCount == 0 ? ConstantList<SlotViewGeometry>.Empty : CreateSlots(_profileContours);
    }

    /// <summary>
    /// The end of the connection's scaled normal, drawn from the origin.
    /// </summary>
    public Position3D OutVector => Position3D.Zero + ScaledNormal;

    /// <summary>
    /// Each contour ends where a gap begins and the next contour (the first after the last) begins
    /// where it ends: a slot is the half circle over that gap, bulging towards the origin.
    /// </summary>
    private static ConstantList<SlotViewGeometry> CreateSlots(IReadOnlyList<ProfileContour> contours)
    {
        var slots = new List<SlotViewGeometry>(contours.Count);
        for (var i = 0; i < contours.Count; i++)
        {
            var gapBegin = contours[i].Vertices[^1];
            var gapEnd = contours[(i + 1) % contours.Count].Vertices[0];

            var center = new Position3D(
                (gapBegin.X + gapEnd.X) / 2,
                (gapBegin.Y + gapEnd.Y) / 2,
                (gapBegin.Z + gapEnd.Z) / 2);
            var radius = gapBegin.DistanceTo(center);
            var beginVector = (gapBegin - center).Normalize(ZeroVectorStrategy.DoNothing);

            // Turning the begin vector by a quarter about the normal points into the outline when
            // the gap is walked counterclockwise; otherwise the slot turns the other way.
            var toOrigin = Position3D.Zero - center;
            var inward = new Vector3(
                ValueObjectsAccess.Meter.ValueInMeter(toOrigin.X),
                ValueObjectsAccess.Meter.ValueInMeter(toOrigin.Y),
                ValueObjectsAccess.Meter.ValueInMeter(toOrigin.Z));
            var sweepAngle = UnitNormal.CrossProduct(beginVector).DotProduct(inward) >= 0 ? Angle.Pi : -Angle.Pi;

            slots.Add(new SlotViewGeometry(center, radius, UnitNormal, beginVector, sweepAngle));
        }

        return slots.ToConstantList();
    }
}
