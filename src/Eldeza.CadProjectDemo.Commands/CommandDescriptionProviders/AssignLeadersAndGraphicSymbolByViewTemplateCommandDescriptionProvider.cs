/*
 * Builds the command description by calling the AssignLeadersAndGraphicSymbolByViewTemplate
 * resource formatter with an empty string as its only argument.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class AssignLeadersAndGraphicSymbolByViewTemplateCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.AssignLeadersAndGraphicSymbolByViewTemplate(string.Empty);
}
