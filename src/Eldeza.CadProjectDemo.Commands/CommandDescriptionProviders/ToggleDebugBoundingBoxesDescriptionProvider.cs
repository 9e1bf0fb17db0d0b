/*
 * Describes the toggle debug bounding boxes command with the ToggleDebugBoundingBoxes string from
 * project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class ToggleDebugBoundingBoxesDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.ToggleDebugBoundingBoxes;
}
