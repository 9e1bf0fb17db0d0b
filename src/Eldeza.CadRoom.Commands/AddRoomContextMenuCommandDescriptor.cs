/*
 * Describes the "AddRoom" space-view context-menu entry with its localized name and icon. The
 * executor marked with this descriptor runs the add-room CAD command.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadRoom.Commands.Resources;
using System.Drawing;

namespace Eldeza.CadRoom.Commands;

internal sealed class AddRoomContextMenuCommandDescriptor : SpaceViewCadCommandContextMenuCommandDescriptor
{
    public override string Id => "AddRoom";

    public override string Name { get; } = Strings.AddRoom;

    public override Bitmap Icon { get; } = Images.AddRoom;
}
