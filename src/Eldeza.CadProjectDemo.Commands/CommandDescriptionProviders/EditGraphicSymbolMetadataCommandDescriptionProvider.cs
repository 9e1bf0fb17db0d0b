/*
 * Gives the edit graphic symbol metadata command its description, the GraphicSymbolProperties
 * string from project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class EditGraphicSymbolMetadataCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.GraphicSymbolProperties;
}
