/*
 * Keeps the titles of open CAD drawing documents set to a product name, followed by "/" and a view
 * name when view data is cached. A title is set when a document attaches or on direct request, and
 * again when timer-batched change events arrive for top-level product data or for view data. Each
 * event handler runs its work through the CAD context executor and collects the affected DWG
 * views. It builds each view's drawing file path, finds the open document with that file name and
 * rewrites its title.
 */
using System.ComponentModel;
using System.Text;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDocumentTitleModifier : IConcurrentDocumentTitleModifier, IConcurrentDocumentAttachReactor,
    IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<IViewData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentCadContextExecutor _contextExecutor;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentProjectDwgFilePathCreator _projectDwgFilePathCreator;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    /// <summary>
    /// Supplies the view-name suffix. With no cache entry or no loaded data, the title is the
    /// product name alone.
    /// </summary>
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;

    public ConcurrentDocumentTitleModifier(IConcurrentCadContextExecutor contextExecutor,
            IConcurrentClientRepository clientRepository,
            IConcurrentProjectDwgFilePathCreator projectDwgFilePathCreator,
            IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
            IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(projectDwgFilePathCreator, nameof(projectDwgFilePathCreator));
        Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
        Guard.ThrowIf.Argument.IsNull(dwgViewDataCache, nameof(dwgViewDataCache));

        _contextExecutor = contextExecutor;
        _clientRepository = clientRepository;
        _projectDwgFilePathCreator = projectDwgFilePathCreator;
        _documentContainer = documentContainer;
        _dwgViewDataCache = dwgViewDataCache;
    }

    /// <summary>
    /// Only the document is used here. The environment and the document reference are ignored.
    /// </summary>
    public void DocumentAttached(CadEnvironment cadEnvironment, CadDocumentCookie document, DwgViewDocumentReference documentReference)
    {
        Guard.ThrowIf.Argument.IsNull(document, nameof(document));

        UpdateDocumentTitle(document);
    }

    public void UpdateDocumentTitle(CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsNull(document, nameof(document));

        // Documents the container cannot map from their database id to a view are left with their
        // current title.
        if (!_documentContainer.TryGetViewId(document.Database.Id, out var viewId))
        {
            return;
        }

        // The product is matched by the model id it shares with the view, and the first match
        // wins. Product data is fetched again on every call.
        var productData = _clientRepository.GetProductsData().Products.FirstOrDefault(p => p.Id.DataObjectId.ModelId == viewId.DataObjectId.ModelId);

        if (productData == null)
        {
            return;
        }

        UpdateDocumentTitle(document, productData, viewId);
    }

    [Localizable(false)]
    private void UpdateDocumentTitle(CadDocumentCookie document, IDataCacheEntry<IProductData> productData, ViewId viewId)
    {
        // An entry with no loaded data leaves the title as it is.
        if (!productData.TryGetData(out var product))
        {
            return;
        }

        var docTitleBuilder = new StringBuilder();

        var productTitle = product.ProductName.Name;

        docTitleBuilder.Append(productTitle);

        // For example, product "Pump" and view "Front" give "Pump/Front". Without cached view data
        // the result is "Pump".
        if (_dwgViewDataCache.TryGetCacheEntry(viewId.AsUntyped(), out var viewDataEntry) && viewDataEntry.TryGetData(out var viewData))
        {
            docTitleBuilder.Append($"/{viewData.Path.ViewName}");
        }

        var docTitle = docTitleBuilder.ToString();

        // An empty result never overwrites a title. An identical title, compared ordinally, is not
        // assigned again, so unchanged documents are not touched.
        if (!string.IsNullOrEmpty(docTitle) && !document.DocTitle.Equals(docTitle, StringComparison.Ordinal))
        {
            document.DocTitle = docTitle;
        }
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        // The lambda gets the CAD environment, whose DocManager is used to look up open documents.
        _contextExecutor.Send(env =>
        {
            // Only instance ids with an empty context id count as top-level. Distinct makes
            // repeated events for the same product in one batch trigger only one pass.
            var topLevelDataInstanceIds = pack.Select(p => p.EventArgs.InstanceId).Where(i => i.ContextId.IsEmpty()).Distinct();

            foreach (var instanceId in topLevelDataInstanceIds)
            {
                var productData = _clientRepository.GetProductsData().Products.FirstOrDefault(p => p.Id.DataObjectId.ModelId == instanceId.TopObjectId.ModelId);

                if (productData == null || !productData.TryGetData(out var product))
                {
                    continue;
                }

                // A product change can affect every view's title, so each view that holds DWG data
                // is checked. Other view kinds are skipped.
                foreach (var viewDataEntry in product.Views)
                {
                    if (viewDataEntry.GetData() is not IDwgViewData dwgViewData)
                    {
                        continue;
                    }

                    var viewId = new ViewId(viewDataEntry.Id);

                    // The path is built from the view id and the stored DWG file name. It must
                    // equal an open document's FileName exactly, or that document keeps its old
                    // title.
                    var dwgFile = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, dwgViewData.DwgFileName);

                    var document = TryGetOpenedDocument(env.DocManager, dwgFile);

                    if (document != null)
                    {
                        UpdateDocumentTitle(document, productData, viewId);
                    }
                }
            }
        });

        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<IViewData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        _contextExecutor.Send(env =>
        {
            // View events are likewise limited to empty context ids. Each instance id is turned
            // into a ViewId, and duplicates are dropped so each view is handled once per batch.
            var viewIds = pack.Where(i => i.EventArgs.InstanceId.ContextId.IsEmpty()).Select(p =>
            {
                InstanceId instanceId = p.EventArgs.InstanceId;
                return new ViewId(ref instanceId);
            }).Distinct();

            foreach (var viewId in viewIds)
            {
                var productData = _clientRepository.GetProductsData().Products.FirstOrDefault(p => p.Id.DataObjectId.ModelId == viewId.DataObjectId.ModelId);

                if (productData == null)
                {
                    continue;
                }

                // The view must appear among the product's views and hold DWG data. If the product
                // entry has no data, GetData yields null and the view is skipped.
                if (productData.GetData()?.Views.FirstOrDefault(v => v.Id.Equals(viewId.AsUntyped())) is not { } viewDataEntry ||
                    viewDataEntry.GetData() is not IDwgViewData dwgViewData)
                {
                    continue;
                }

                var dwgFile = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, dwgViewData.DwgFileName);

                var document = TryGetOpenedDocument(env.DocManager, dwgFile);

                if (document != null)
                {
                    UpdateDocumentTitle(document, productData, viewId);
                }
            }
        });

        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns the first open document whose FileName equals the path by case-sensitive string
    /// equality, or null when that drawing is not open.
    /// </summary>
    private static CadDocumentCookie? TryGetOpenedDocument(DocManager docManager, string dwgFile) => docManager.GetDocuments().FirstOrDefault(d => d.FileName == dwgFile);
}
