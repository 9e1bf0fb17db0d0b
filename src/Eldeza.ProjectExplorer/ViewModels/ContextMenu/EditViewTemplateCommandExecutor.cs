/*
 * Context-menu command for product items. It hands both the availability check and the editing of
 * a view template to the DWG view template handler.
 */
using System.Threading.Tasks;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using static Guard.ThrowIf;
using Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	[ContextMenuCommand(typeof(EditViewTemplateCommandDescriptor), typeof(IProjectLifetimeTag))]
	internal sealed class EditViewTemplateCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
	{
		private readonly IEditDwgViewTemplateHandler _editDwgViewTemplateHandler;

		public EditViewTemplateCommandExecutor(IEditDwgViewTemplateHandler editDwgViewTemplateHandler)
		{
			Argument.IsNull(editDwgViewTemplateHandler, nameof(editDwgViewTemplateHandler));

			_editDwgViewTemplateHandler = editDwgViewTemplateHandler;
		}


		protected override bool CanExecute(ProductItem item)
		{
			Argument.IsNull(item, nameof(item));

			// The eligibility rules live in the handler; this class only rejects a null item
			// first.
			return _editDwgViewTemplateHandler.CanExecute(item);
		}

		protected override async Task ExecuteAsync(ProductItem item)
		{
			Argument.IsNull(item, nameof(item));

			// The handler receives only the item's Id, and ConfigureAwait(false) fits because
			// nothing follows the call.
			await _editDwgViewTemplateHandler
				.ExecuteAsync(item.Id)
				.ConfigureAwait(false);
		}
	}
}
