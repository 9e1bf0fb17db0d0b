/*
 * Supplies the command description by returning the AddGripPoint string from this project's
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class AddGripCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.AddGripPoint;
}
