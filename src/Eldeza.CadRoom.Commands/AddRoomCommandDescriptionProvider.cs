/*
 * Supplies the localized AddRoom string as the add-room command's description.
 */
using Eldeza.CadCommands;
using Eldeza.CadRoom.Commands.Resources;

namespace Eldeza.CadRoom.Commands;

public sealed class AddRoomCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.AddRoom;
}
