/*
 * Supplies the localized description shown for the remove-point-from-room command.
 */
using Eldeza.CadCommands;
using Eldeza.CadRoom.Commands.Resources;

namespace Eldeza.CadRoom.Commands;

public sealed class RemovePointFromRoomCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.RemovePointFromRoom;
}
