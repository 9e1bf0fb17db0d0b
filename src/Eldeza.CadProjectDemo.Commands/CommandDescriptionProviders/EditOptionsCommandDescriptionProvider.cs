/*
 * Gives the edit options command its description, the EditOptions string from this project's
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    internal sealed class EditOptionsCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.EditOptions;
    }
}
