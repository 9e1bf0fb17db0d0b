/*
 * Gathers room fields that may be set in any order and builds a RoomDto, substituting defaults for
 * unset values.
 */
using Eldeza.GraphicPrimitives.DTO;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Mesh;

namespace Eldeza.Import.CommandHandlers;

internal sealed class RoomBuilder
{
    public string? Number { get; set; }
    public string? Name { get; set; }
    public (Length Elevation, ConstantList<Position3D> boundaries)? Geometry { get; set; }

    /// <summary>
    /// Elevation in meters is multiplied by 1000, so 2.5 m gives 2500; without geometry no boundary
    /// points are sent.
    /// </summary>
    public RoomDto ToTransferObject()
        => new (Number ?? string.Empty,
            Name ?? string.Empty,
            (Geometry ?? (Length.Default, ConstantList<Position3D>.Empty)).Elevation.Meter.Value * 1000d,
            (Geometry ?? (Length.Default, ConstantList<Position3D>.Empty)).boundaries.Select(Position3DDataTransferObject.FromPosition).ToArray());
}
