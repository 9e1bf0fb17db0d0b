/*
 * Supplies the command description by returning the AddNewProductInstance string from this
 * project's resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class AddProductInstanceCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.AddNewProductInstance;
}
