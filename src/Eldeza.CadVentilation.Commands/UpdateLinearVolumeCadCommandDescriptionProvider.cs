/*
 * Supplies the localized UpdateLinearVolumeCommand text as a command description.
 */
using Eldeza.CadCommands;
using Eldeza.Ventilation.Commands.Resources;

namespace Eldeza.CadVentilation.Commands;

internal sealed class UpdateLinearVolumeCadCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.UpdateLinearVolumeCommand;
}
