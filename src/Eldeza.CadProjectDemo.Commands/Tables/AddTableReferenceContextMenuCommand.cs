/*
 * Adds a "place on sheet" entry to the project explorer context menu for view items. The
 * descriptor supplies the entry's fixed id, its root menu location, its localized name and its
 * icon. The executor enables the entry only for table views while the current document is a
 * documentation sheet. When run, it sends the add-table-reference CAD command to the active
 * document together with the view id and table data. The placement itself then happens inside that
 * command.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadProjectDemo.Commands.Documentation;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using System.Threading.Tasks;

namespace Eldeza.CadProjectDemo.Commands.Tables;

public sealed class AddTableReferenceContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    /// <summary>
    /// A constant id that identifies this menu entry.
    /// </summary>
    public override string Id => "AddTableReferenceContextMenuCommand";

    public override ILocation Location { get; } = new RootLocation();
    public override string Name { get; } = Strings.PlaceOnSheet;
    public override System.Drawing.Bitmap Icon { get; } = Images.PlaceOnSheet;
}

/// <summary>
/// The attribute links this executor to the descriptor above and registers it with the project
/// lifetime tag type.
/// </summary>
[ContextMenuCommand(typeof(AddTableReferenceContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddTableReferenceContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;
    private readonly IConcurrentCurrentDocumentationSheetProvider _currentDocumentationSheetProvider;
    public AddTableReferenceContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor, IConcurrentCurrentDocumentationSheetProvider currentDocumentationSheetProvider)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
        Guard.ThrowIf.Argument.IsNull(currentDocumentationSheetProvider, nameof(currentDocumentationSheetProvider));
        _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
        _currentDocumentationSheetProvider = currentDocumentationSheetProvider;
    }

    protected override bool CanExecute(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Both conditions are required: the item must be a table view, and the sheet check keeps
        // the entry disabled in other document types.
        return item.ViewData is ITableViewData && _currentDocumentationSheetProvider.IsCurrentDocumentDocumentationSheet();
    }

    protected override Task ExecuteAsync(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // The type test is repeated here, so a non-table item is ignored and nothing is sent.
        if (item.ViewData is not ITableViewData tableViewData)
        {
            return Task.CompletedTask;
        }

        // The command name must match the ELDEZA_ADD_TABLE_REFERENCE name on
        // AddTableReferenceCadCommand, otherwise the pushed parameters are never popped.
        _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
            new AddTableReferenceCadCommandParameters(item.Id, tableViewData),
            "ELDEZA_ADD_TABLE_REFERENCE");

        // The CAD command's outcome is not awaited here; the returned task is already complete
        // once the send call returns.
        return Task.CompletedTask;
    }
}
