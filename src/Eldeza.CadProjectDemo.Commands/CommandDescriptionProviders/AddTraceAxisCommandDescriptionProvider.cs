/*
 * Supplies the command description by returning the AddTraceAxis string from this project's
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class AddTraceAxisCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.AddTraceAxis;
}
