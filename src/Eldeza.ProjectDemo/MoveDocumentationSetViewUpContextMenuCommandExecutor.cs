/*
 * Binds the move-up descriptor to the shared documentation set view move executor and registers it
 * with the project lifetime tag. Fixing Direction to Up makes the base class check
 * IsFirstInSubtype and send upward moves.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectDemo
{
    [ContextMenuCommand(typeof(MoveDocumentationSetViewUpContextMenuCommandDescriptor), lifetimeTag: typeof(IProjectLifetimeTag))]
    internal sealed class MoveDocumentationSetViewUpContextMenuCommandExecutor : MoveDocumentationSetViewContextMenuCommandExecutorBase
    {
        public MoveDocumentationSetViewUpContextMenuCommandExecutor(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentDataCacheWithCreation<IProductData> productDataCache)
            : base(commandsClient, productDataCache)
        {
            ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            ThrowIf.Argument.IsNull(productDataCache, nameof(productDataCache));
        }

        /// <summary>
        /// Read by both CanExecute and ExecuteAsync in the base class; a view first in its subtype
        /// cannot be moved up.
        /// </summary>
        protected override DocumentationSetViewMoveDirection Direction =>
            DocumentationSetViewMoveDirection.Up;
    }
}
