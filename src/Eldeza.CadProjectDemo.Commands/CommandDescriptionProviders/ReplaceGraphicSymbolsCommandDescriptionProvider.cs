/*
 * Describes the replace graphic symbols command with the ReplaceGraphicSymbol string from the
 * Editor.Basic.Events resources.
 */
using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ReplaceGraphicSymbolsCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ReplaceGraphicSymbol;
    }
}
