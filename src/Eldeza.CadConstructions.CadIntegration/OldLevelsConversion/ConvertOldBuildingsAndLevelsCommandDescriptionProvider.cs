/*
 * Supplies the conversion command's description, taken from the conversion window title resource.
 */
using Eldeza.CadCommands;
using ClientCommandsResources = Eldeza.Constructions.ClientCommands.Resources;

namespace Eldeza.CadConstructions.CadIntegration.OldLevelsConversion
{
    internal sealed class ConvertOldBuildingsAndLevelsCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => ClientCommandsResources.Strings.ConvertOldLevelsWindowTitle;
    }
}
