/*
 * Supplies the command description by returning the AssociativeMove string from this project's
 * localized resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class AssociativeMoveCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.AssociativeMove;
}
