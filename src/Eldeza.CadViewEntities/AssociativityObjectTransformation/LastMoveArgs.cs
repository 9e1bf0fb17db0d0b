/*
 * Remembers the position and offset of a move. SameAs treats a new pair as the same move only if
 * both match within Length.Epsilon, so tiny numeric differences don't count as a new move.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable

using Eldeza.CadViewEntities.TemporaryEntity;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

internal sealed class LastMoveArgs {
    public LastMoveArgs(in Position3D positionToMove, in SpaceVector offset) {
        PositionToMove = positionToMove;
        Offset = offset;
    }

    public Position3D PositionToMove { get; }
    public SpaceVector Offset { get; }

    public bool SameAs(in Position3D positionToMove, in SpaceVector offset) {
        return PositionToMove.Equals(positionToMove, Length.Epsilon)
               && Offset.Equals(offset, Length.Epsilon);
    }
}
