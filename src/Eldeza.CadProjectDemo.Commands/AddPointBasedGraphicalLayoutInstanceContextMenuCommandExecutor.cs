/*
 * Context-menu executor for the point-based graphical layout instance entry. It is tied to its
 * descriptor type and to the project lifetime scope through the attribute. The shared base does
 * the work, and this class only supplies the CAD command text.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.CadCommands.Utils;
using Eldeza.CadViewDocuments;

namespace Eldeza.CadProjectDemo.Commands
{
	[ContextMenuCommand(typeof(AddPointBasedGraphicalLayoutInstanceContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
	public sealed class AddPointBasedGraphicalLayoutInstanceContextMenuCommandExecutor : AddGraphicalLayoutInstanceContextMenuCommandExecutorBase
	{
		protected override string CommandName => "ELDEZA_ADD_POINT_BASED_GRAPHICAL_LAYOUT_INSTANCE";

		/// <summary>
		/// Both dependencies reach the base constructor before these checks run, so any checks in
		/// the base come first.
		/// </summary>
		public AddPointBasedGraphicalLayoutInstanceContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor, IConcurrentCurrentDocumentProvider currentDocumentProvider)
			: base(commandFromProjectExplorerExecutor, currentDocumentProvider)
		{
			Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
			Guard.ThrowIf.Argument.IsNull(currentDocumentProvider, nameof(currentDocumentProvider));
		}
	}
}
