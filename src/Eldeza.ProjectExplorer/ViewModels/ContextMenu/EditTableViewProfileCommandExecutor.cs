/*
 * Context-menu command for editing a product item's table view profile. CanExecute asks the table
 * view profile handler whether the item qualifies, and ExecuteAsync gives the handler the item's
 * Id.
 */
using System.Threading.Tasks;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using static Guard.ThrowIf;
using Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	[ContextMenuCommand(typeof(EditTableViewProfileCommandDescriptor), typeof(IProjectLifetimeTag))]
	internal sealed class EditTableViewProfileCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
	{
		private readonly IEditTableViewProfileHandler _editTableViewProfileHandler;

		public EditTableViewProfileCommandExecutor(IEditTableViewProfileHandler editTableViewProfileHandler)
		{
			Argument.IsNull(editTableViewProfileHandler, nameof(editTableViewProfileHandler));

			_editTableViewProfileHandler = editTableViewProfileHandler;
		}


		protected override bool CanExecute(ProductItem item)
		{
			Argument.IsNull(item, nameof(item));

			// The handler decides which products qualify; this class only rejects a null item
			// first.
			return _editTableViewProfileHandler.CanExecute(item);
		}

		protected override async Task ExecuteAsync(ProductItem item)
		{
			Argument.IsNull(item, nameof(item));

			// ConfigureAwait(false) is enough because no work follows the awaited call.
			await _editTableViewProfileHandler
				.ExecuteAsync(item.Id)
				.ConfigureAwait(false);
		}
	}
}
