using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[GripPointProvider]
internal sealed class RoomGripPointProvider : GripPointProvider<IRoom>
{
    /// <summary>
    /// Each reference point of the room is a grip, in the same order; no other families are
    /// reported as dependencies.
    /// </summary>
    protected override GripGroup GetGripGroup(IRoom room, out IReadOnlyList<FamilyId> dependencies)
    {
        Guard.ThrowIf.Argument.IsNull(room, nameof(room));
        
        dependencies = null;

        return new GripGroup(room.ReferencePoints);
    }
}
