/*
 * Immutable request to remove the specification view with the given ViewId. It carries nothing
 * else and returns an empty output.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class RemoveSpecificationViewCommand : IRepositoryCommand<EmptyOutput>
    {
        public RemoveSpecificationViewCommand(ViewId viewId)
        {
            ViewId = viewId;
        }

        public ViewId ViewId
        {
            get;
        }

        public string Name => Strings.RemoveSpecificationViewCommand;
    }
}
