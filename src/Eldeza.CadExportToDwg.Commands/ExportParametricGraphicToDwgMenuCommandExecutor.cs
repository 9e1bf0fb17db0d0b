/*
 * Adds a project-explorer context-menu entry for view items that starts the parametric graphic
 * export. It does not export anything itself. It packs the item's id and DWG view data into menu
 * parameters and sends the export command by name to the active document. The base command pops
 * those parameters first and reads the view from the document only when none are present.
 */
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadExportToDwg.Commands.CommandDescriptions;
using Eldeza.CadExportToDwg.Commands.ExportExecutors;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadExportToDwg.Commands
{
    [ContextMenuCommand(
        typeof(ExportParametricGraphicToDwgMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class ExportParametricGraphicToDwgMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
    {
        private readonly IConcurrentExportParametricGraphicToDwgExecutor _exportParametricGraphicToDwgExecutor;
        private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;

        public ExportParametricGraphicToDwgMenuCommandExecutor(
            IConcurrentExportParametricGraphicToDwgExecutor exportParametricGraphicToDwgExecutor,
            IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
        {
            Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
            Guard.ThrowIf.Argument.IsNull(exportParametricGraphicToDwgExecutor);

            _exportParametricGraphicToDwgExecutor = exportParametricGraphicToDwgExecutor;
            _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
        }

        protected override bool CanExecute(ViewItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            // The checks run in order, and the pattern test comes first, so items without DWG view
            // data never reach the executor. An item with DWG view data in the LeaderTemplates or
            // Constructions category is hidden even when the executor would accept its id.
            return item.ViewData is ISpaceDwgViewData &&
                !item.Category.Equals(BuiltInCategories.LeaderTemplates) &&
                !item.Category.Equals(BuiltInCategories.Constructions) &&
                _exportParametricGraphicToDwgExecutor.CanExecute(item.Id);
        }

        protected override Task ExecuteAsync(ViewItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            // The pattern is repeated to get a typed variable; an item without DWG view data does
            // nothing and returns a completed task.
            if (item.ViewData is not ISpaceDwgViewData spaceDwgViewData)
            {
                return Task.CompletedTask;
            }

            // The parameters must be ExportToDwgMenuCommandParameters, the type the base command
            // pops, and the name must match the command's attribute.
            _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
                new ExportToDwgMenuCommandParameters(item.Id, spaceDwgViewData),
                "ELDEZA_EXPORT_PARAMETRIC_GRAPHIC_TO_DWG");

            // The method returns once the command has been sent and does not wait for the export
            // to finish.
            return Task.CompletedTask;
        }
    }
}
