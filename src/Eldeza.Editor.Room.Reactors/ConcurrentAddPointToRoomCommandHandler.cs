/*
 * Adds a point to a room outline by filling in the outline step of the shared room-outline
 * handler. The base finds the room and writes the edited outline back, so this class only computes
 * the new point list.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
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
/// Handles <see cref="AddPointToRoomCommand"/>: the point goes into the room's outline on the edge nearest to it.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddPointToRoomCommandHandler : ConcurrentRoomOutlineCommandHandlerBase<AddPointToRoomCommand>
{
    public ConcurrentAddPointToRoomCommandHandler(IConcurrentRepository repository)
        : base(repository, TransactionDescription.AddingNewPointToRoom)
    {
    }

    protected override ProductInstanceId GetRoomId(AddPointToRoomCommand command) => command.RoomId;

    protected override bool TryEditOutline(AddPointToRoomCommand command, ReadOnlyList<Position3D> outline,
        out ConstantList<Position3D> editedOutline, [MaybeNullWhen(true)] out string errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        // Insertion never fails here: ClipContourVertexEdit places the command's point on the
        // outline edge nearest to it and returns the new list, so the handler always answers true
        // with a null message.
        editedOutline = ClipContourVertexEdit.InsertAtNearestEdge(outline, command.Point);
        errorMessage = null;
        return true;
    }
}
