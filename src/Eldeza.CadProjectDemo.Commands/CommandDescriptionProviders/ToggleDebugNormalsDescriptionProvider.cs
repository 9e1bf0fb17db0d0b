/*
 * Describes the toggle debug normals command with the ToggleDebugNormals string from project
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class ToggleDebugNormalsDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.ToggleDebugNormals;
}
