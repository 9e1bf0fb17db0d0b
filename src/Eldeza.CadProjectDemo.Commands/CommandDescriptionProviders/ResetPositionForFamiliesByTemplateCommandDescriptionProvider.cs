/*
 * Describes the reset-position-by-template command with the ResetOptionPositionToTemplated string
 * from the Editor.Basic.Events resources.
 */
using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ResetPositionForFamiliesByTemplateCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ResetOptionPositionToTemplated;
    }
}
