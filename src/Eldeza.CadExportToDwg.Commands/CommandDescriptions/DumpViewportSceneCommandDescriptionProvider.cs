/*
 * Supplies this command's description text, read from the Strings resource class.
 */
using Eldeza.CadCommands;
using Eldeza.CadExportToDwg.Commands.Resources;

namespace Eldeza.CadExportToDwg.Commands.CommandDescriptions;

public sealed class DumpViewportSceneCommandDescriptionProvider : ICommandDescriptionProvider
{
	public string Description => Strings.DumpViewportScene;
}
