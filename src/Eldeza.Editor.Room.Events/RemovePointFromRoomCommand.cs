using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Room.Events;

/// <summary>
/// Removes the outline point of a room that stands at the given location.
/// </summary>
public sealed class RemovePointFromRoomCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public RemovePointFromRoomCommand(ProductInstanceId roomId, Position3D location)
    {
        RoomId = roomId;
        Location = location;
    }

    public ProductInstanceId RoomId { get; }

    public Position3D Location { get; }

    public string Name => Resources.Strings.RemovePointFromRoomCommand;
}
