/*
 * Gives the import custom options command its description, the ImportCustomOptions string from
 * this project's resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ImportCustomOptionsCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ImportCustomOptions;
    }
}
