/*
 * Parameterless redo request whose only member is its display name, read from Strings.
 */
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.UndoRedo
{
    public sealed class RepositoryRedoCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        public string Name => Strings.RedoCommand;
    }
}
