/*
 * Builds the command description by calling the AssignLeadersByViewTemplate resource formatter
 * with an empty string argument.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class AssignLeadersByViewTemplateCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.AssignLeadersByViewTemplate(string.Empty);
}
