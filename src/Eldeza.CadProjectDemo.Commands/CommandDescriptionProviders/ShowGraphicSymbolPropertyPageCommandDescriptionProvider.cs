/*
 * Describes the show graphic symbol property page command with the ShowGraphicSymbolPropertyPage
 * string from this project's resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ShowGraphicSymbolPropertyPageCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ShowGraphicSymbolPropertyPage;
    }
}
