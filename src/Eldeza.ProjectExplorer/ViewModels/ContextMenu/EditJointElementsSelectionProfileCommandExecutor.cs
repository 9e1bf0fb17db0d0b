/*
 * Context-menu command for product items in the project explorer tree. Both the availability check
 * and the execution are handed to the joint-elements selection profile handler, and execution
 * passes on only the item's Id.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using System.Threading.Tasks;
using static Guard.ThrowIf;
using Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	/// <summary>
	/// Pairs this executor with its descriptor type and the IProjectLifetimeTag lifetime tag.
	/// </summary>
	[ContextMenuCommand(typeof(EditJointElementsSelectionProfileCommandDescriptor), typeof(IProjectLifetimeTag))]
	internal sealed class EditJointElementsSelectionProfileCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
	{
		private readonly IEditJointElementsSelectionProfileHandler _editJointElementsSelectionProfileHandler;

		public EditJointElementsSelectionProfileCommandExecutor(IEditJointElementsSelectionProfileHandler editJointElementsSelectionProfileHandler)
		{
			Argument.IsNull(editJointElementsSelectionProfileHandler, nameof(editJointElementsSelectionProfileHandler));

			_editJointElementsSelectionProfileHandler = editJointElementsSelectionProfileHandler;
		}


		protected override bool CanExecute(ProductItem item)
		{
			Argument.IsNull(item, nameof(item));

			return _editJointElementsSelectionProfileHandler.CanExecute(item);
		}

		/// <summary>
		/// Nothing runs after the handler call, so the continuation does not need to return to the
		/// captured context.
		/// </summary>
		protected override async Task ExecuteAsync(ProductItem item)
		{
			Argument.IsNull(item, nameof(item));

			await _editJointElementsSelectionProfileHandler
				.ExecuteAsync(item.Id)
				.ConfigureAwait(false);
		}
	}
}
