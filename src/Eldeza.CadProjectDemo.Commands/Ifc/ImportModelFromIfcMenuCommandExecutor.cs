/*
 * Context menu executor that offers IFC import for a product in the project explorer. When the
 * entry is chosen, it forwards the product id to the CAD command named
 * CadCommandNames.ImportModelFromIFC in the active document. CanExecuteImpl filters out
 * unsupported products before the command is ever sent. ExecuteAsync only packs the id into
 * ImportFromIfcCadCommandParameters, which the CAD command pops on its side.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Utils;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using System.Threading.Tasks;
using Eldeza.ContextMenu;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[ContextMenuCommand(typeof(ImportModelFromIfcMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class ImportModelFromIfcMenuCommandExecutor :
    ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;
    private readonly IConcurrentDataCache<IProductData> _productDataCache;
    private readonly IConcurrentClientRepository _clientRepository;

    public ImportModelFromIfcMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor
        commandFromProjectExplorerExecutor, IConcurrentDataCache<IProductData> productDataCache,
        IConcurrentClientRepository clientRepository)
    {
        ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
        ThrowIf.Argument.IsNull(productDataCache);
        ThrowIf.Argument.IsNull(clientRepository);
        _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
        _productDataCache = productDataCache;
        _clientRepository = clientRepository;
    }

    protected override bool CanExecuteImpl(ProductItem item)
    {
        ThrowIf.Argument.IsNull(item);

        // Non-model categories and the Constructions category are rejected first, without any
        // cache lookup.
        if (item.Category.IsNonModel() || item.Category.Equals(BuiltInCategories.Constructions))
        {
            return false;
        }

        // A product that is not in the data cache cannot be offered, because the following checks
        // need its entry.
        if (!_productDataCache.TryGetCacheEntry(item.Id.AsUntyped(), out var entry))
        {
            return false;
        }

        if (entry.IsEntryOfImportedFromIFCProductOrEmpty())
        {
            return false;
        }

        // Same aggregating-data check as the CAD command, so products of an IFC aggregation are
        // excluded here too.
        var ifcModelAggregatingProductsData = _clientRepository.GetIfcModelAggregatingProductsData();
        if (ifcModelAggregatingProductsData.ContainsProduct(item.Id))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns as soon as the command is sent. The import itself runs inside the CAD command, so
    /// its outcome does not reach this task.
    /// </summary>
    protected override Task ExecuteAsync(ProductItem item)
    {
        ThrowIf.Argument.IsNull(item);

        _commandFromProjectExplorerExecutor
            .SendCommandToCurrentActiveDocumentWithParameters(
                new ImportFromIfcCadCommandParameters(item.Id),
                CadCommandNames.ImportModelFromIFC);
        return Task.CompletedTask;
    }
}
