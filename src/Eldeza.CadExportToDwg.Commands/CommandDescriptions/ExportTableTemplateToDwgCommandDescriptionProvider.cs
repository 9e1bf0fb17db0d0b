/*
 * Supplies the table-template export command's description text, read from the Strings resource
 * class.
 */
using Eldeza.CadCommands;
using Eldeza.CadExportToDwg.Commands.Resources;

namespace Eldeza.CadExportToDwg.Commands.CommandDescriptions;

public sealed class ExportTableTemplateToDwgCommandDescriptionProvider : ICommandDescriptionProvider
{
	public string Description => Strings.ExportTableTemplateToDwg;
}
