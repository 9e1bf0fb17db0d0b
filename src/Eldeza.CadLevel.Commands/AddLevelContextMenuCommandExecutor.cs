/*
 * Context menu executor that starts the add-level CAD command by name through the base executor
 * for project explorer items. It is registered with its descriptor under the project lifetime tag.
 * It allows the command only for items whose view data is a space DWG view and whose category is a
 * model category.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadLevel.Commands
{
    [ContextMenuCommand(
        typeof(AddLevelContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class AddLevelContextMenuCommandExecutor : SpaceViewCadCommandContextMenuCommandExecutor
    {
        public AddLevelContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
            : base(commandFromProjectExplorerExecutor)
        {
            Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
        }

        protected override string Command { get; } = "Eldeza_AddStorey";

        protected override bool CanExecute(ViewItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            return item.ViewData is ISpaceDwgViewData && !item.Category.IsNonModel();
        }
    }
}
