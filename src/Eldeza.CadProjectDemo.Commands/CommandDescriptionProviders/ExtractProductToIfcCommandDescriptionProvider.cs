/*
 * Describes the extract-to-IFC command with the ExportComponentToIfc string from the import
 * commands' resources.
 */
using Eldeza.CadCommands;
using Eldeza.Import.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class ExtractProductToIfcCommandDescriptionProvider: ICommandDescriptionProvider
{
    public string Description => Strings.ExportComponentToIfc;
}
