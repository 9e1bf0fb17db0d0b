/*
 * Adds a project explorer context-menu entry for view items. When the entry is chosen, it forwards
 * the export to the CAD command that runs in the active document. It exports nothing itself: it
 * packs the item's id and DWG view data into a parameters record and sends them with the command
 * name.
 */
using Eldeza.ContextMenu;
using Eldeza.CadCommands.Utils;
using Eldeza.CadExportToDwg.Commands.CommandDescriptions;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using System.Threading.Tasks;

namespace Eldeza.CadExportToDwg.Commands;

[ContextMenuCommand(
    typeof(ExportViewToDwgMenuCommandDescriptor),
    typeof(IProjectLifetimeTag)
)]
internal sealed class ExportViewToDwgMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem> {
    private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;

    public ExportViewToDwgMenuCommandExecutor(
        IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor) {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);

        _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
    }

    protected override bool CanExecute(ViewItem item) {
        Guard.ThrowIf.Argument.IsNull(item);
        // Returns true only for items in the Components or DocumentationSets category whose view
        // data is space DWG data; any other category or kind of view data returns false.
        return (item.Category.Equals(BuiltInCategories.Components) || item.Category.Equals(BuiltInCategories.DocumentationSets)) && item.ViewData is ISpaceDwgViewData;
    }

    protected override Task ExecuteAsync(ViewItem item) {
        Guard.ThrowIf.Argument.IsNull(item);
        // The view data is tested again because the parameters record needs it typed. If the test
        // fails, nothing is sent and the task completes at once.
        if (item.ViewData is not ISpaceDwgViewData viewData) {
            return Task.CompletedTask;
        }

        // The command runs synchronously here, so the method returns an already completed task.
        _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
            new ExportToDwgMenuCommandParameters(
                ViewId: item.Id,
                ViewData: viewData),
            command: "ELDEZA_EXPORT_PRODUCT_VIEW_TO_DWG"
        );

        return Task.CompletedTask;
    }
}
