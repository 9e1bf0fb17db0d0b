/*
 * Describes the rotate around connection point command with the RotateAroundAlongConnectionAxis
 * string from this project's resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class RotateAroundConnectionPointCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.RotateAroundAlongConnectionAxis;
    }
}
