/*
 * Immutable request to copy the view with the given ViewId. It carries no other data and returns
 * an empty output.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class CopyViewCommand : IRepositoryCommand<EmptyOutput>
    {
        public CopyViewCommand(ViewId viewId)
        {
            ViewId = viewId;
        }

        public string Name => Strings.CopyViewCommand;

        public ViewId ViewId
        {
            get;
        }
    }
}
