/*
 * Adds a place-stamp item to the project explorer context menu for documentation sheet views. The
 * descriptor supplies the item's id, root location, caption and icon. The executor is registered
 * for the project lifetime and decides availability from a cached, per-product set of fully
 * stamped sheets. When the item is chosen, the executor forwards PlaceStampCadCommand.Id to the
 * sheet's view document, and that CAD command does the actual placement.
 */
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CadProjectDemo.Commands.Stamps
{
	internal sealed class PlaceStampContextMenuCommandDescriptor: ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		public override string Id => "PlaceStampContextMenuCommand";

		public override ILocation Location { get; } = new RootLocation();

		public override string Name { get; } = Strings.PlaceStamp;

		public override System.Drawing.Bitmap Icon { get; } = Images.PlaceStamp;
	}

	[ContextMenuCommand(typeof(PlaceStampContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
	internal sealed class PlaceStampContextMenuCommandExecutor:
		ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
	{
		private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;
		private readonly IConcurrentDataCacheWithCreation<SheetStampChecksData> _sheetStampChecksCache;

		public PlaceStampContextMenuCommandExecutor(
			IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor,
			IConcurrentDataCacheWithCreation<SheetStampChecksData> sheetStampChecksCache)
		{
			Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
			Guard.ThrowIf.Argument.IsNull(sheetStampChecksCache, nameof(sheetStampChecksCache));

			_commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
			_sheetStampChecksCache = sheetStampChecksCache;
		}

		/// <inheritdoc/>
		protected override bool CanExecute(ViewItem item)
		{
			Guard.ThrowIf.Argument.IsNull(item, nameof(item));

			// Only items whose view data is a documentation sheet qualify; any other view data
			// makes the command unavailable.
			if (item.ViewData is not DocumentationSheetViewData productViewData)
			{
				return false;
			}

			// The cache entry is keyed by the sheet's product id and is created on first access.
			// While its data is not yet available, the command stays available instead of waiting.
			if (!_sheetStampChecksCache
				.GetOrAddDataCacheEntry(productViewData.ProductId.AsUntyped())
				.TryGetData(out SheetStampChecksData? sheetStampChecksData))
			{
				return true;
			}

			// Example: if this item's Id is in FullyStampedSheetIds, the method returns false and
			// the menu cannot place another stamp on that sheet.
			return !sheetStampChecksData.FullyStampedSheetIds.Contains(item.Id);
		}

		/// <inheritdoc/>
		protected override Task ExecuteAsync(ViewItem item)
		{
			Guard.ThrowIf.Argument.IsNull(item, nameof(item));

			// This only hands the command id to the view document. Prompting, validation and the
			// repository call all happen in PlaceStampCadCommand, so the returned task is already
			// complete.
			_commandFromProjectExplorerExecutor.SendCommandToViewDocument(item, PlaceStampCadCommand.Id);

			return Task.CompletedTask;
		}
	}
}
