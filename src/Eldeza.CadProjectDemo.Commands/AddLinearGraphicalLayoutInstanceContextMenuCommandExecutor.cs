/*
 * Context-menu executor for the linear graphical layout instance entry. It is tied to its
 * descriptor type and to the project lifetime scope through the attribute. The shared base does
 * the work, and this class only supplies the CAD command text.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.CadViewDocuments;

namespace Eldeza.CadProjectDemo.Commands
{
	[ContextMenuCommand(typeof(AddLinearGraphicalLayoutInstanceContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
	public sealed class AddLinearGraphicalLayoutInstanceContextMenuCommandExecutor : AddGraphicalLayoutInstanceContextMenuCommandExecutorBase
	{
		protected override string CommandName => "ELDEZA_ADD_LINEAR_GRAPHICAL_LAYOUT_INSTANCE";

		/// <summary>
		/// Both dependencies reach the base constructor before these checks run, so any checks in
		/// the base come first.
		/// </summary>
		public AddLinearGraphicalLayoutInstanceContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor, IConcurrentCurrentDocumentProvider currentDocumentProvider)
			: base(commandFromProjectExplorerExecutor, currentDocumentProvider)
		{
			Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
			Guard.ThrowIf.Argument.IsNull(currentDocumentProvider, nameof(currentDocumentProvider));
		}
	}
}
