/*
 * Adds a Project Explorer context-menu command to view items that inserts a leader taken from a
 * leader template view into the document that is currently open. CanExecute needs a current
 * document and finds the first product whose model id matches that document's view. It refuses
 * when no product matches, when that product is itself a leader template, or when its data cannot
 * be read. Finally it accepts only items that are dwg views in the leader-templates category.
 * ExecuteAsync wraps the clicked item's view id in AddLeaderByLeaderTemplateCadCommandParameters
 * and sends it to the active document as the ELDEZA_ADD_LEADER_BY_TEMPLATE CAD command.
 */
namespace Eldeza.CadProjectDemo.Commands.Leaders;

/// <inheritdoc cref="Eldeza.ProjectExplorer.ViewModels.ContextMenu.ProjectExplorerTreeItemContextMenuCommandExecutor{Item}" />
[Eldeza.ContextMenu.ContextMenuCommand(typeof(AddLeaderBySelectedLeaderTemplateContextMenuCommandDescriptor), typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class AddLeaderBySelectedTemplateContextMenuCommandExecutor : Eldeza.ProjectExplorer.ViewModels.ContextMenu.ProjectExplorerTreeItemContextMenuCommandExecutor<Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItem>
{
    private readonly Eldeza.CadCommands.Utils.IConcurrentCadCommandFromProjectExplorerExecutor _cadCommandFromProjectExplorerExecutor;

    private readonly Eldeza.CadViewDocuments.IConcurrentCurrentDocumentProvider _currentDocumentProvider;

    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentClientRepository _clientRepository;

    public AddLeaderBySelectedTemplateContextMenuCommandExecutor(Eldeza.CadCommands.Utils.IConcurrentCadCommandFromProjectExplorerExecutor cadCommandFromProjectExplorerExecutor,
        Eldeza.CadViewDocuments.IConcurrentCurrentDocumentProvider currentDocumentProvider, Eldeza.ModelsRepository.DataCache.IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(currentDocumentProvider);
        Guard.ThrowIf.Argument.IsNull(cadCommandFromProjectExplorerExecutor);

        _cadCommandFromProjectExplorerExecutor = cadCommandFromProjectExplorerExecutor;
        _currentDocumentProvider = currentDocumentProvider;
        _clientRepository = clientRepository;
    }

    /// <inheritdoc />
    protected override bool CanExecute(Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        Eldeza.ModelsRepository.DataProvider.ViewId viewId = default;
        if (!_currentDocumentProvider.TryGetCurrentDocument(out viewId))
        {
            return false;
        }

        // Products are matched on ModelId alone, so the first product that shares the current
        // view's model wins. If no product matches, the result is null and the menu item is
        // disabled.
        var currentProduct = _clientRepository.GetProductsData().Products
                                              .FirstOrDefault(p => p!.Id.DataObjectId.ModelId == viewId.DataObjectId.ModelId);

        if (currentProduct is null || IsLeaderTemplateProductOrNull(currentProduct))
        {
            return false;
        }
        
        // We need only for .dwgViews
        return item.ViewData is Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData && item.Category.Equals(Eldeza.ModelsRepository.BasicData.BuiltInCategories.LeaderTemplates);
    }

    /// <inheritdoc />
    protected override System.Threading.Tasks.Task ExecuteAsync(Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The parameters carry the id of the clicked template view, not the id of the target
        // document. The string names the CAD command that receives them.
        _cadCommandFromProjectExplorerExecutor
            .SendCommandToCurrentActiveDocumentWithParameters(new Eldeza.CadProjectDemo.Commands.Leaders.AddLeaderByLeaderTemplateCadCommandParameters(item.Id),
                "ELDEZA_ADD_LEADER_BY_TEMPLATE");

        // Returns at once after sending, without awaiting anything.
        return System.Threading.Tasks.Task.CompletedTask;
    }

    private static bool IsLeaderTemplateProductOrNull(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductData> productEntry)
    {
        // A missing product data or category hierarchy makes the chain null, and ?? turns that
        // into true. An unreadable product is therefore treated like a template, which keeps the
        // command disabled.
        return productEntry.GetData()?.CategoryHierarchy.GetData()?.Hierarchy.Contains(Eldeza.ModelsRepository.BasicData.BuiltInCategories.LeaderTemplates) ?? true;
    }
}
