/*
 * Describes the reset product instances layer command with the ResetProductInstancesLayer string
 * from project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class ResetProductInstancesLayerCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.ResetProductInstancesLayer;
}
