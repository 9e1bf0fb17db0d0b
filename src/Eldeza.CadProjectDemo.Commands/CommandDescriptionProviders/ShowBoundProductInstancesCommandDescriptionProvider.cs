/*
 * Describes the show bound product instances command with the ShowBoundProductInstances string
 * from project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class ShowBoundProductInstancesCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.ShowBoundProductInstances;
}
