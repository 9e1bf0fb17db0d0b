/*
 * Builds the command description by calling the DoNotAssignLeadersAndGraphicSymbolByViewTemplate
 * resource formatter with an empty string as its argument.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class DoNotAssignLeadersAndGraphicSymbolByViewTemplateCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.DoNotAssignLeadersAndGraphicSymbolByViewTemplate(string.Empty);
}
