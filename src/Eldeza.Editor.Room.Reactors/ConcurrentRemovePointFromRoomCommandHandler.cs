/*
 * Removes one point from a room outline as the outline step of the shared room-outline handler,
 * which loads the room and writes back the result. The point is found by its location, and the
 * removal is refused when the outline is too small to lose a point. Either refusal makes the base
 * roll back with the message.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Editor.Room.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Room.Reactors;

/// <summary>
/// Handles <see cref="RemovePointFromRoomCommand"/>: the outline point at the location is removed; a location on no
/// point, or an outline of three points, is refused.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRemovePointFromRoomCommandHandler : ConcurrentRoomOutlineCommandHandlerBase<RemovePointFromRoomCommand>
{
    public ConcurrentRemovePointFromRoomCommandHandler(IConcurrentRepository repository)
        : base(repository, TransactionDescription.RemovingPointFromRoom)
    {
    }

    protected override ProductInstanceId GetRoomId(RemovePointFromRoomCommand command) => command.RoomId;

    protected override bool TryEditOutline(RemovePointFromRoomCommand command, ReadOnlyList<Position3D> outline,
        out ConstantList<Position3D> editedOutline, [MaybeNullWhen(true)] out string errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        // editedOutline must be assigned on every path; on a refusal it stays default, and the
        // base returns before reading it.
        editedOutline = default;
        if (!ClipContourVertexEdit.TryFindVertexIndex(outline, command.Location, out var index))
        {
            errorMessage = Strings.PointToRemoveNotFound;
            return false;
        }

        // The location is matched first, so a location on no point reports "not found" even on a
        // small outline; the size check uses only the point count.
        if (!ClipContourVertexEdit.CanRemoveVertex(outline.Count))
        {
            errorMessage = Resources.Strings.RoomNeedsAtLeastThreePoints;
            return false;
        }

        editedOutline = ClipContourVertexEdit.RemoveVertex(outline, index);
        errorMessage = null;
        return true;
    }
}
