/*
 * Gives the import components command its description, the ImportToProject string from project
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class ImportComponentsCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.ImportToProject;
}
