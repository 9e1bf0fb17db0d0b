/*
 * Gives the edit view template command its description, the EditViewTemplate string from project
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class EditViewTemplateCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.EditViewTemplate;
}
