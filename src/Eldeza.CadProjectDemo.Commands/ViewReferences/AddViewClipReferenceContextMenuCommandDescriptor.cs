using Eldeza.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences
{
	/// <summary>
	/// Дескриптор команды контекстного меню для дерева проекта к чертежу видового объекта.
	/// </summary>
	public sealed class AddViewClipReferenceContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		/// <inheritdoc />
		public override string Id => "AddViewClipReferenceContextMenuCommand";

		/// <inheritdoc />
		public override ILocation Location { get; } = new RootLocation();

		/// <inheritdoc />
		public override string Name { get; } = Strings.PlaceOnSheet;

		/// <inheritdoc />
		public override Bitmap Icon { get; } = Images.PlaceOnSheet;
	}
}
