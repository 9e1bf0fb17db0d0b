using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Room.Events;

/// <summary>
/// Adds a point to a room's outline, on the outline's edge nearest to it.
/// </summary>
public sealed class AddPointToRoomCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public AddPointToRoomCommand(ProductInstanceId roomId, Position3D point)
    {
        RoomId = roomId;
        Point = point;
    }

    public ProductInstanceId RoomId { get; }

    public Position3D Point { get; }

    public string Name => Resources.Strings.AddPointToRoomCommand;
}
