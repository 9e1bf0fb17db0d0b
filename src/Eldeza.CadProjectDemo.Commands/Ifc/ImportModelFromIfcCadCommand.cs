/*
 * Registered CAD command that imports an IFC model into a product and inserts an instance of it.
 * InvokeAsync first resolves the target product id. It uses parameters queued by the project
 * explorer menu if there are any, otherwise the space view shown in the current document. It then
 * rejects products that are missing or of unsupported kinds, publishing a notification for each
 * kind it refuses. Only after both steps succeed does it hand the id to the importer and return
 * that importer's task.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.CadCommands.Attributes;
using Prisarix.CadInterop.Commands;
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[ProjectCadCommand("ELDEZA_COMMON", CadCommandNames.ImportModelFromIFC,
    typeof(ImportModelFromIfcCommandDescriptionProvider), ModalCadCommandType.CanNotBeLaunchedOnActiveCadCommand)]
internal sealed class ImportModelFromIfcCadCommand : IProjectCommand
{
    private readonly IIfcModelImporter _ifcModelImporter;
    private readonly IConcurrentMenuCommandParametersManager _parametersManager;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _viewDataCache;
    private readonly IConcurrentDataCache<IProductData> _productDataCache;
    private readonly IConcurrentClientRepository _clientRepository;

    public ImportModelFromIfcCadCommand(IIfcModelImporter ifcModelImporter,
        IConcurrentMenuCommandParametersManager parametersManager,
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentDataCache<ISpaceDwgViewData> viewDataCache,
        IConcurrentDataCache<IProductData> productDataCache,
        IConcurrentClientRepository clientRepository)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(documentContainer);
        ThrowIf.Argument.IsNull(parametersManager);
        ThrowIf.Argument.IsNull(ifcModelImporter);
        ThrowIf.Argument.IsNull(viewDataCache);
        ThrowIf.Argument.IsNull(productDataCache);
        ThrowIf.Argument.IsNull(clientRepository);

        _ifcModelImporter = ifcModelImporter;
        _parametersManager = parametersManager;
        _documentContainer = documentContainer;
        _eventPublisher = eventPublisher;
        _viewDataCache = viewDataCache;
        _productDataCache = productDataCache;
        _clientRepository = clientRepository;
    }

    /// <summary>
    /// Both early exits return CadTask.CompletedTask instead of throwing, so a rejected import ends
    /// quietly apart from any notification. commandEnvironment is not used.
    /// </summary>
    public CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment, CadDocumentCookie currentDocument)
    {
        ThrowIf.Argument.IsNull(currentDocument);

        if (!TryGetProductToInsertInstanceId(currentDocument, out ProductId productId))
        {
            _eventPublisher.PublishNotification(Strings.ComponentInfoNotFoundDuringImportingFromIFC);
            return CadTask.CompletedTask;
        }

        if (!IsCommandSupported(productId))
        {
            return CadTask.CompletedTask;
        }

        return _ifcModelImporter.CreateProductFromIfcModelAndInsertInstanceAsync(productId);
    }

    /// <summary>
    /// Queued menu parameters take priority over the document. The fallback needs three lookups to
    /// succeed in turn: the document by its database id, the cache entry by that document's view
    /// id, and the data held in that entry.
    /// </summary>
    private bool TryGetProductToInsertInstanceId(CadDocumentCookie currentDocument, out ProductId productId)
    {
        if (_parametersManager
            .TryPopParameters(out ImportFromIfcCadCommandParameters? parameters))
        {
            productId = parameters.ImportTargetProductId;
            return true;
        }

        if (_documentContainer.TryGetDocument(currentDocument.Database.Id, out var referencedDocument) &&
           _viewDataCache.TryGetCacheEntry(referencedDocument.ViewId.AsUntyped(), out var cachedViewData) &&
           cachedViewData.TryGetData(out var spaceViewData))
        {
            productId = spaceViewData.ProductId;
            return true;
        }

        // default is only a placeholder for the out parameter, and callers must check the return
        // value before using productId.
        productId = default;
        return false;
    }

    /// <summary>
    /// The checks run in order and the first match decides. For example, a template product is
    /// reported as a template even if it also appears in the IFC aggregating data. A product absent
    /// from the cache, or whose entry has null data, is rejected with no notification.
    /// </summary>
    private bool IsCommandSupported(ProductId productId)
    {
        if (!_productDataCache.TryGetCacheEntry(productId.AsUntyped(), out var productEntry) ||
            productEntry.GetData() == null)
        {
            return false;
        }

        if (productEntry.IsEntryOfGivenCategoryProduct(BuiltInCategories.Template))
        {
            _eventPublisher.PublishNotification(CadCommands.Resources.Strings.TemplateProductsNotSupported);
            return false;
        }
        if (productEntry.IsEntryOfGivenCategoryProduct(BuiltInCategories.DocumentationSets))
        {
            _eventPublisher.PublishNotification(CadCommands.Resources.Strings.DocumentationSheetsNotSupported);
            return false;
        }

        if (productEntry.IsEntryOfGivenCategoryProduct(BuiltInCategories.ImportedFromIFC))
        {
            _eventPublisher.PublishNotification(CadCommands.Resources.Strings.ProductsFromIfcAreNotSupported);
            return false;
        }

        // Products listed in the repository's IFC aggregating data are rejected with the same
        // message as the ImportedFromIFC category, whatever their own category is.
        IIfcModelAggregatingProductsData ifcModelAggregatingProductsData = _clientRepository
            .GetIfcModelAggregatingProductsData();
        if (ifcModelAggregatingProductsData.ContainsProduct(productId))
        {
            _eventPublisher.PublishNotification(CadCommands.Resources.Strings.ProductsFromIfcAreNotSupported);
            return false;
        }

        return true;
    }
}
