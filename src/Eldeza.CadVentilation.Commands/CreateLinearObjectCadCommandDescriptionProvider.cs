/*
 * Supplies the localized CreateLinearVolumeCommand text as the description for
 * CreateLinearVolumeCadCommand's registration attribute.
 */
using Eldeza.CadCommands;
using Eldeza.Ventilation.Commands.Resources;

namespace Eldeza.CadVentilation.Commands;

internal sealed class CreateLinearObjectCadCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.CreateLinearVolumeCommand;
}
