/*
 * Supplies the command's display description by returning the AddConnectionPoint string from this
 * project's localized resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class AddConnectionPointCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.AddConnectionPoint;
}
