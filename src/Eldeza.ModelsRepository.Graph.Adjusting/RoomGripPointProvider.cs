/*
 * Grip provider for rooms, where each reference point is one grip, in list order. Moving a grip
 * replaces the reference point list with a copy in which only the point at gripNumber is offset by
 * the shift. The composition overload does the same and ignores the graphic model.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[GripPointProvider]
internal sealed class RoomGripPointProvider : GripPointProvider<IRoom>
{
    protected override GripGroup GetGripGroup(IRoom room, out IReadOnlyList<FamilyId> dependencies)
    {
        Guard.ThrowIf.Argument.IsNull(room, nameof(room));
        
        // Rooms report no dependencies.
        dependencies = null;

        return new GripGroup(room.ReferencePoints);
    }

    /// <summary>
    /// The grip's reference point is shifted by the same vector.
    /// </summary>
    protected override void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess, PredefinedFamily<IRoom> family, int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        // The upper bound follows the room's current number of reference points.
        Guard.ThrowIf.Argument.OutOfRange(gripNumber, 0, family.Facade().ReferencePoints.Count - 1);

        // Example: grip 1 on points (0,0,0),(4,0,0) with shift (1,2,0) gives (0,0,0),(5,2,0).
        family.EditableFacade().SetProperty(f => f.ReferencePoints,
            points => points.Select((point, index) => index == gripNumber ? new Position3D(point.X + shift.X, point.Y + shift.Y, point.Z + shift.Z) : point).ToList());
    }

    protected override void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess, PredefinedFamily<IRoom> family, ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModel, int gripNumber, SpaceVector shift)
    {
        MoveGripAtIndexInFamily(readAccess, family, gripNumber, shift);
    }
}
