/*
 * Gives the import graphic command its description, the ImportGraphic string from this project's
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ImportGraphicCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ImportGraphic;
    }
}
