/*
 * Gives the undo command its description, the Undo string from this project's resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders
{
    public sealed class UndoCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.Undo;
    }
}
