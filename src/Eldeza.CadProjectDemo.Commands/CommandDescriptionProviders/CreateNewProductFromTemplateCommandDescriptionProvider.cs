/*
 * Supplies the command description by returning the CreateNewComponentFromTemplate string from
 * this project's localized resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class CreateNewProductFromTemplateCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.CreateNewComponentFromTemplate;
}
