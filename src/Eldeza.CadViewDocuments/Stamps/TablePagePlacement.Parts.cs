using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

internal readonly partial record struct TablePagePlacement
{
    /// <summary>
    /// The placement of a part stamp whose table origin is <paramref name="partTableOrigin"/> (in the part's own
    /// coordinates), so that the part's table origin lies where the page at <paramref name="pageOrigin"/> (the page's
    /// offset from the first page in the table's block) is drawn: at <see cref="TableOrigin"/> plus the offset under the
    /// scaling. The part is moved, not turned.
    /// </summary>
    public TransformationMatrix PartPlacementAt(Position2D pageOrigin, Position3D partTableOrigin)
    {
        Position3D pageAt = ScaledOffset().Transform(new Position3D(pageOrigin.X, pageOrigin.Y, Meter.Zero));

        return new TransformationMatrix(
            new Position3D(pageAt.X - partTableOrigin.X, pageAt.Y - partTableOrigin.Y, pageAt.Z - partTableOrigin.Z),
            Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
    }

    /// <summary>
    /// The offset from the first page, in the table's block, of the page a part placed at <paramref name="placement"/>
    /// carries at its table origin <paramref name="partTableOrigin"/>: the reverse of <see cref="PartPlacementAt"/>.
    /// </summary>
    public Position2D PageOriginAt(TransformationMatrix placement, Position3D partTableOrigin)
    {
        Guard.ThrowIf.Argument.IsNull(placement);

        Position3D pageOrigin = ScaledOffset().Inverse().Transform(placement.Transform(partTableOrigin));

        return new Position2D(pageOrigin.X, pageOrigin.Y);
    }

    /// <summary>
    /// Places a page offset of the table's block on the sheet: the scaling's axes, moved to <see cref="TableOrigin"/>.
    /// </summary>
    private TransformationMatrix ScaledOffset()
        => new(TableOrigin, Scaling.XAxis(), Scaling.YAxis(), Scaling.ZAxis());
}
