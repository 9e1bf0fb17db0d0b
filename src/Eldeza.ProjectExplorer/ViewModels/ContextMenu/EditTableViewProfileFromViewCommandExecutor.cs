/*
 * Context-menu command on view items that opens the table view profile editor for the profile
 * behind a table view.
 */
using System.Threading.Tasks;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using static Guard.ThrowIf;
using Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	[ContextMenuCommand(typeof(EditTableViewProfileFromViewCommandDescriptor), typeof(IProjectLifetimeTag))]
	public sealed class EditTableViewProfileFromViewCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
	{
		private readonly IEditTableViewProfileHandler _editTableViewProfileHandler;

		public EditTableViewProfileFromViewCommandExecutor(IEditTableViewProfileHandler editTableViewProfileHandler)
		{
			Argument.IsNull(editTableViewProfileHandler, nameof(editTableViewProfileHandler));

			_editTableViewProfileHandler = editTableViewProfileHandler;
		}


		protected override bool CanExecute(ViewItem item)
		{
			Argument.IsNull(item, nameof(item));

			// Only views whose data is table view data have a profile to edit; any other kind of
			// view reports false.
			return item.ViewData is ITableViewData;
		}

		protected override Task ExecuteAsync(ViewItem item)
		{
			Argument.IsNull(item, nameof(item));

			// The type test repeats so that tableViewData is bound. When the item does not
			// qualify, a completed task is returned and nothing happens.
			if (CanExecute(item) && item.ViewData is ITableViewData tableViewData)
			{
				// Passes the profile's own product Id rather than the view's, so the same handler
				// used by the product command edits it.
				return _editTableViewProfileHandler.ExecuteAsync(tableViewData.TableViewProfile.ProfileProductId);
			}

			return Task.CompletedTask;
		}
	}

}
