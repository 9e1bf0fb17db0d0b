/*
 * Gives the IFC model update command its description, the UpdateModelFromIFC string from project
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class UpdateModelFromIfcCommandDescriptionProvider: ICommandDescriptionProvider
{
    public string Description => Strings.UpdateModelFromIFC;
}
