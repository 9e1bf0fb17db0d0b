/*
 * Supplies the view-export command's description text, read from the Strings resource class.
 */
using Eldeza.CadCommands;
using Eldeza.CadExportToDwg.Commands.Resources;

namespace Eldeza.CadExportToDwg.Commands.CommandDescriptions;

public sealed class ExportViewToDwgCadCommandDescriptionProvider : ICommandDescriptionProvider
{
	public string Description => Strings.ExportViewToDwg;
}
