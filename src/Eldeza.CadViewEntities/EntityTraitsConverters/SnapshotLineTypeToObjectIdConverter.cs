/*
 * Resolves a drawing line type to its CAD object id by asking a DatabaseLineTypeIds held from
 * construction; the converter adds no logic or caching of its own beyond that one lookup.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Drawing;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities.EntityTraitsConverters;

public sealed class SnapshotLineTypeToObjectIdConverter : ILineTypeToObjectIdConverter
{
    private readonly DatabaseLineTypeIds _lineTypeIds;


    public SnapshotLineTypeToObjectIdConverter(DatabaseLineTypeIds lineTypeIds)
    {
        Guard.ThrowIf.Argument.IsNull(lineTypeIds);

        _lineTypeIds = lineTypeIds;
    }


    public ObjectId GetLineTypeId(Eldeza.CadPlatform.Drawing.LineType lineType)
    {
        return _lineTypeIds.GetIdOrContinuous(lineType);
    }
}
