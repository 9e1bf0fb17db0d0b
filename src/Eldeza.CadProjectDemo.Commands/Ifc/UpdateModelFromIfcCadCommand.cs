/*
 * CAD command that updates products from an imported IFC project. InvokeAsync resolves an
 * aggregating product id from queued menu parameters, or else from the current document's space
 * view. The view route only counts if that view's product is in the repository's IFC aggregating
 * data. It then maps the id to an ImportedIfcProjectId and awaits the updater with it. Each failed
 * step publishes the same notification and ends the command, the second time explicitly at warning
 * level.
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
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[ProjectCadCommand("ELDEZA_COMMON", CadCommandNames.UpdateModelFromIFC,
    typeof(UpdateModelFromIfcCommandDescriptionProvider), ModalCadCommandType.CanNotBeLaunchedOnActiveCadCommand)]
internal sealed class UpdateModelFromIfcCadCommand : IProjectCommand
{
    private readonly IIfcModelUpdater _ifcModelUpdater;
    private readonly IConcurrentMenuCommandParametersManager _parametersManager;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _viewDataCache;
    private readonly IConcurrentClientRepository _clientRepository;

    public UpdateModelFromIfcCadCommand(IIfcModelUpdater ifcModelUpdater,
        IConcurrentMenuCommandParametersManager parametersManager, IConcurrentEventPublisher eventPublisher,
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentDataCache<ISpaceDwgViewData> viewDataCache, IConcurrentClientRepository clientRepository)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(parametersManager);
        ThrowIf.Argument.IsNull(ifcModelUpdater);
        ThrowIf.Argument.IsNull(documentContainer);
        ThrowIf.Argument.IsNull(viewDataCache);
        ThrowIf.Argument.IsNull(clientRepository);

        _ifcModelUpdater = ifcModelUpdater;
        _parametersManager = parametersManager;
        _eventPublisher = eventPublisher;
        _documentContainer = documentContainer;
        _viewDataCache = viewDataCache;
        _clientRepository = clientRepository;
    }

    /// <summary>
    /// commandEnvironment is unused. Exceptions from the updater propagate through the awaited
    /// CadTask.
    /// </summary>
    public async CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment, CadDocumentCookie currentDocument)
    {
        ThrowIf.Argument.IsNull(currentDocument);

        if (!TryGetProductIdOfAggregatingProduct(currentDocument, out ProductId productId))
        {
            _eventPublisher.PublishNotification(Strings.ComponentInfoNotFoundDuringUpdatingIfcModel);
            return;
        }

        if (!TryResolveIfcProjectId(productId, out ImportedIfcProjectId ifcProjectId))
        {
            _eventPublisher.PublishNotification(Strings.ComponentInfoNotFoundDuringUpdatingIfcModel,  NotificationLevel.Warning);
            return;
        }

        await _ifcModelUpdater.UpdateProductsFromIfcModelAsync(ifcProjectId);
    }

    /// <summary>
    /// Ids supplied through parameters are not checked against the aggregating data before this
    /// point. A menu id with no aggregating entry therefore fails here and produces the warning.
    /// </summary>
    private bool TryResolveIfcProjectId(ProductId productId, out ImportedIfcProjectId ifcProjectId)
    {
        IIfcModelAggregatingProductsData ifcModelAggregatingProductsData = _clientRepository
            .GetIfcModelAggregatingProductsData();
        if (ifcModelAggregatingProductsData.TryGetAggregatingProductData(productId,
            out IfcAggregatingProductData? ifcAggregatingProductData))
        {
            ifcProjectId = ifcAggregatingProductData.IfcProjectId;
            return true;
        }

        ifcProjectId = default;
        return false;
    }

    /// <summary>
    /// Queued parameters are taken as they are. The document fallback accepts the view's product
    /// only when it is itself an aggregating product, and a view of any other product yields false.
    /// </summary>
    private bool TryGetProductIdOfAggregatingProduct(CadDocumentCookie currentDocument, out ProductId productId)
    {
        if (_parametersManager
            .TryPopParameters(out UpdateFromIfcCadCommandParameters? parameters))
        {
            productId = parameters.IfcAggregatingProductId;
            return true;
        }

        // TryGetCachedData does in one call the entry lookup and data extraction that the import
        // command performs in two.
        if(_documentContainer.TryGetDocument(currentDocument.Database.Id, out var referencedDocument) &&
           _viewDataCache.TryGetCachedData(referencedDocument.ViewId.AsUntyped(), out ISpaceDwgViewData? spaceViewData))
        {
            IIfcModelAggregatingProductsData ifcModelAggregatingProductsData = _clientRepository
                .GetIfcModelAggregatingProductsData();
            if (ifcModelAggregatingProductsData.ContainsProduct(spaceViewData.ProductId))
            {
                productId = spaceViewData.ProductId;
                return true;
            }
        }

        productId = default;
        return false;

    }
}
