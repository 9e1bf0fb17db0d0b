/*
 * Registers the add-building context menu executor for the project lifetime scope and ties it to
 * its descriptor. It gives the base class the ELDEZA_ADD_BUILDING command name and limits the
 * entry to model items with space drawing view data.
 */
using Eldeza.ContextMenu;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadCommands.Utils;

using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadBuilding.Commands
{
	[ContextMenuCommand(typeof(AddBuildingContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
	internal sealed class AddBuildingContextMenuCommandExecutor : SpaceViewCadCommandContextMenuCommandExecutor
	{
		public AddBuildingContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
			: base(commandFromProjectExplorerExecutor)
			=> commandFromProjectExplorerExecutor.ThrowIfArgumentNull();

		protected override string Command => "ELDEZA_ADD_BUILDING";

		/// <summary>
		/// Throws on a null item. Both tests must pass: the view data must be a space drawing view,
		/// and the category must not be non-model.
		/// </summary>
		protected override bool CanExecute(ViewItem item)
			=> item.ThrowIfArgumentNull().ViewData is ISpaceDwgViewData
				&& !item.Category.IsNonModel();
	}
}
