/*
 * Context menu executor that offers the IFC update only for products present in the repository's
 * IFC aggregating data. When chosen, it sends UpdateModelFromIFC to the active document with the
 * product id wrapped in UpdateFromIfcCadCommandParameters. The CAD command reads those parameters
 * back and resolves the IFC project from the same aggregating data.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Utils;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using System.Threading.Tasks;
using Eldeza.ContextMenu;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[ContextMenuCommand(typeof(UpdateModelFromIfcMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class UpdateModelFromIfcMenuCommandExecutor :
    ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentCadCommandFromProjectExplorerExecutor _cadCommandFromProjectExplorerExecutor;
    private readonly IConcurrentClientRepository _clientRepository;

    public UpdateModelFromIfcMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor
        commandFromProjectExplorerExecutor, IConcurrentClientRepository clientRepository)
    {
        ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
        ThrowIf.Argument.IsNull(clientRepository);
        _cadCommandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
        _clientRepository = clientRepository;
    }

    /// <summary>
    /// Completes right after sending. The update runs later inside the CAD command, so no result or
    /// error from it reaches this task.
    /// </summary>
    protected override Task ExecuteAsync(ProductItem item)
    {
        ThrowIf.Argument.IsNull(item);

        _cadCommandFromProjectExplorerExecutor
            .SendCommandToCurrentActiveDocumentWithParameters(
                new UpdateFromIfcCadCommandParameters(item.Id),
                CadCommandNames.UpdateModelFromIFC);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Unlike the import executor, there are no category or cache checks here. Membership in the
    /// aggregating data is the only condition.
    /// </summary>
    protected override bool CanExecuteImpl(ProductItem item)
    {
        ThrowIf.Argument.IsNull(item);

        var ifcModelAggregatingProductsData = _clientRepository.GetIfcModelAggregatingProductsData();
        return ifcModelAggregatingProductsData.ContainsProduct(item.Id);
    }
}
