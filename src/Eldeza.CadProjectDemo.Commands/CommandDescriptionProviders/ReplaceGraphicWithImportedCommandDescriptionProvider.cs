/*
 * Describes the replace-graphic-with-imported command with the ReplaceGraphicWithImported string
 * from this project's resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ReplaceGraphicWithImportedCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ReplaceGraphicWithImported;
    }
}
