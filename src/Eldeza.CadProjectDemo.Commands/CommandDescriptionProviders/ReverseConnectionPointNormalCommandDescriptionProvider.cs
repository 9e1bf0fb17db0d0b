/*
 * Describes the reverse connection point normal command with the
 * ReverseConnectionPointNormalCommand string from Editor.Basic.Events resources.
 */
using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ReverseConnectionPointNormalCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ReverseConnectionPointNormalCommand;
    }
}
