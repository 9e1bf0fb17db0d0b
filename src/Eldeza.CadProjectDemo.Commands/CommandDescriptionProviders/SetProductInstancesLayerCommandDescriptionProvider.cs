/*
 * Gives the set product instances layer command its description, the SetLayer string from project
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class SetProductInstancesLayerCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.SetLayer;
}
