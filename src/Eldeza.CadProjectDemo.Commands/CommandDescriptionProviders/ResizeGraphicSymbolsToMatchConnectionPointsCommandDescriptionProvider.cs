/*
 * Builds the resize-to-connection-points description by calling the
 * ResizeGraphicSymbolToMatchConnectionPoints resource method with string.Empty as its one
 * argument.
 */
using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ResizeGraphicSymbolsToMatchConnectionPointsCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ResizeGraphicSymbolToMatchConnectionPoints(string.Empty);
    }
}
