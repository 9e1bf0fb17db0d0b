/*
 * Adds a project-explorer context-menu entry for products that carry table template data; choosing
 * it starts the table template export. Execution only wraps the product id in a parameters record
 * and sends the export command by name to the active document. The CAD command later pops that
 * record, so the record type and the command name must match on both sides.
 */
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadExportToDwg.Commands.CommandDescriptions;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadExportToDwg.Commands
{
    [ContextMenuCommand(
        typeof(ExportTableTemplateToDwgMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class ExportTableTemplateToDwgMenuCommandExecutor : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
    {
        private readonly IConcurrentClientRepository _clientRepository;
        private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;

        public ExportTableTemplateToDwgMenuCommandExecutor(
            IConcurrentClientRepository clientRepository,
            IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
        {
            Guard.ThrowIf.Argument.IsNull(clientRepository);
            Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);

            _clientRepository = clientRepository;
            _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
        }

        protected override bool CanExecuteImpl(ProductItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            // Availability is a membership check of the item id in the repository's set of
            // products with table template data. For example, a product absent from that set gets
            // no menu entry.
            return _clientRepository.GetProductsWithTableTemplateData().ProductIds.Contains(item.Id);
        }

        protected override Task ExecuteAsync(ProductItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            // This command name must equal the attribute string on the table template CAD command,
            // and that command pops exactly this record type.
            _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
                new ExportTableTemplateToDwgCadCommandParameters(item.Id),
                "ELDEZA_EXPORT_TABLE_TEMPLATE_TO_DWG");

            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The product id is carried under the name TableViewProfileId, and the command passes it to
    /// GetTableTemplateCommand.
    /// </summary>
    internal sealed record ExportTableTemplateToDwgCadCommandParameters(
        ModelsRepository.DataProvider.ProductId TableViewProfileId) : IMenuCommandParameters;
}
