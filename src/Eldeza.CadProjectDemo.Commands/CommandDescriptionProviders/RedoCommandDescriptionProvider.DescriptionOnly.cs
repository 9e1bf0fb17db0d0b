/*
 * Gives the redo command its description, the Redo string from this project's resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class RedoCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.Redo;
    }
}
