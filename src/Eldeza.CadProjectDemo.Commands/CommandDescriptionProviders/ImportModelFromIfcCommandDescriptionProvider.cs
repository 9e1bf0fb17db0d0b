/*
 * Gives the IFC model import command its description, the ImportModelFromIFC string from project
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class ImportModelFromIfcCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.ImportModelFromIFC;
}
