/*
 * Builds the command description by calling the editor events
 * ResizeGraphicSymbolToMatchObjectDimensions formatter with an empty string as its argument.
 */
using Eldeza.CadCommands;

using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class DoNotResizeGraphicSymbolsCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.ResizeGraphicSymbolToMatchObjectDimensions(string.Empty);
}
