/*
 * Describes the space-view context menu entry with the id "CreateLinearVolume". It takes its
 * display name from the localized command string and its icon from the CreateLinearVolume bitmap
 * resource.
 */
using System.Drawing;
using Eldeza.CadCommands.Utils;
using Eldeza.CadVentilation.Commands.Resources;
using Eldeza.Ventilation.Commands.Resources;

namespace Eldeza.CadVentilation.Commands;

internal sealed class CreateLinearVolumeContextMenuCommandDescriptor : SpaceViewCadCommandContextMenuCommandDescriptor
{
    public override string Id => "CreateLinearVolume";

    public override string Name { get; } = Eldeza.Ventilation.Commands.Resources.Strings.CreateLinearVolumeCommand;

    public override Bitmap Icon { get; } = Images.CreateLinearVolume;
}
