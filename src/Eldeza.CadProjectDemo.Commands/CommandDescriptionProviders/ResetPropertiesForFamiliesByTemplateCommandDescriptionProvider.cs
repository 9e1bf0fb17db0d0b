/*
 * Describes the reset-properties-by-template command with the ResetOptionPropertiesToTemplated
 * string from the Editor.Basic.Events resources.
 */
using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class ResetPropertiesForFamiliesByTemplateCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ResetOptionPropertiesToTemplated;
    }
}
