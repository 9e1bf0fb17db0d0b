/*
 * Describes the remove-point-from-view-clip-reference command with the
 * RemovePointFromViewClipReference string from project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class RemovePointFromViewClipReferenceCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.RemovePointFromViewClipReference;
}
