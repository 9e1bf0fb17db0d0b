/*
 * Supplies the localized AddPointToRoom string as the add-point command's description.
 */
using Eldeza.CadCommands;
using Eldeza.CadRoom.Commands.Resources;

namespace Eldeza.CadRoom.Commands;

public sealed class AddPointToRoomCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.AddPointToRoom;
}
