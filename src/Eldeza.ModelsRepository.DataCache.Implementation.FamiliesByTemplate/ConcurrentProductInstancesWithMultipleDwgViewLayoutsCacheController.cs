/*
 * Keeps one cache entry, keyed by repository id, that maps each view to its product instances that
 * matched more than one DWG view layout, with the names needed to show them: instance, view,
 * template, selected layout and all matched layouts. Every public operation takes the same lock,
 * copies the cached immutable snapshot into a builder, edits it and writes a new snapshot back.
 * UpdateCacheForView rebuilds one view's entries from the repository through a read connection.
 * ClearForView drops a view. UpdateViewName rewrites the view name in every entry of one view
 * without touching the repository.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DwgViewTemplate.Matching;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    /// <summary>
    /// Both implemented interfaces are served by this class, so when they resolve to the same
    /// instance, cache updates and view-name updates are serialized by the same lock.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController : IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController, IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater
    {
        /// <summary>
        /// The cached value is a dictionary of view id to a dictionary of product instance id to
        /// display data.
        /// </summary>
        private readonly IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts> _productInstancesWithMultipleDwgViewLayoutsCache;
        private readonly IConcurrentRepository _repository;
        /// <summary>
        /// Read once at construction and used as the key for every cache lookup and write.
        /// </summary>
        private readonly InstanceId _repositoryId;
        /// <summary>
        /// Serializes each read-copy-write so that two callers on this instance cannot copy the
        /// same snapshot, where the later write would drop the earlier change.
        /// </summary>
        private readonly object _syncRoot = new object();

        public ConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts> productInstancesWithMultipleDwgViewLayoutsCache,
                                                                                    IConcurrentServerRepository serverRepository,
                                                                                    IConcurrentRepository repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(serverRepository);
            Guard.ThrowIf.Argument.IsNull(productInstancesWithMultipleDwgViewLayoutsCache);

            _productInstancesWithMultipleDwgViewLayoutsCache = productInstancesWithMultipleDwgViewLayoutsCache;
            _repository = repository;
            _repositoryId = serverRepository.RepositoryId;
        }

        /// <summary>
        /// With forceRefillViewData false the view's old entries are merged with the new ones. For
        /// example, if A and B are cached and the targets are B with one layout and C with two, the
        /// result is A and C. With true the view starts empty, so only target instances survive.
        /// </summary>
        public void UpdateCacheForView(ViewId viewId, ConstantDictionary<ProductInstanceId, GraphicalLayoutSelectionResult> targetProductInstancesOnView, bool forceRefillViewData)
        {
            // A default (uninitialized) ConstantDictionary is rejected before any lock or
            // repository work.
            Guard.ThrowIf.Argument.IsStructNotInitialized(targetProductInstancesOnView.IsValid, nameof(targetProductInstancesOnView));

            lock (_syncRoot)
            {
                var instancesWithMultipleDwgViewLayoutsDataBuilder = CreateNewDataBuilder(viewId, forceRefillViewData);
                // Starts from the view's existing entries, or from an empty builder when the view
                // has none or was dropped by a forced refill.
                var productInstancesOnCurrentView = instancesWithMultipleDwgViewLayoutsDataBuilder.TryGetValue(viewId, out var currentData)
                                                   ? ConstantDictionary.CreateBuilder(currentData.AsReadOnly())
                                                   : ConstantDictionary.CreateBuilder<ProductInstanceId, ProductInstanceWithMultipleDwgViewLayoutsData>(0);

                // The using declaration keeps the connection open until the end of the lock block,
                // after the data has been pushed.
                using var readConnection = _repository.ReadConnection(true);

                // If the view, its current template facade or the template product cannot be read,
                // no target is processed and the view keeps whatever the builder already holds.
                if (TryGetViewWithCurrentDwgTemplateParameters(readConnection, viewId, out var viewParameters))
                {
                    // Shared across the loop and passed to TryCreateData, so each selected
                    // layout's name is read from the repository at most once per call.
                    var productInstanceNames = new Dictionary<ProductInstanceId, string>();

                    //обновляем данные только для тех объектов на виде, которые есть в targetProductInstancesOnView
                    foreach (var (productInstanceId, graphicalLayoutSelectionResult) in targetProductInstancesOnView)
                    {
                        // A target that no longer has several matching layouts loses its entry;
                        // removing an absent key has no effect.
                        if (!graphicalLayoutSelectionResult.TryGetMultipleGraphicalLayouts(out var selectedLayoutId, out var allMatchedLayouts))
                        {
                            productInstancesOnCurrentView.Remove(productInstanceId);
                            continue;
                        }

                        // When the instance or its selected layout cannot be read, any previous
                        // entry for that instance is left unchanged.
                        if (TryCreateData(productInstanceId, viewParameters, selectedLayoutId, allMatchedLayouts, readConnection, productInstanceNames, out ProductInstanceWithMultipleDwgViewLayoutsData data))
                        {
                            productInstancesOnCurrentView[productInstanceId] = data;
                        }
                    }
                }

                // Views with no entries are removed rather than stored empty, so a missing view
                // key means nothing is cached for it.
                if (productInstancesOnCurrentView.Count == 0)
                {
                    instancesWithMultipleDwgViewLayoutsDataBuilder.Remove(viewId);
                }
                else
                {
                    instancesWithMultipleDwgViewLayoutsDataBuilder[viewId] = productInstancesOnCurrentView.MoveToConstant();
                }

                // Written by repository id rather than through an existing entry, so this also
                // works when no entry or data existed and the builder started empty.
                _productInstancesWithMultipleDwgViewLayoutsCache.PushData(_repositoryId, new ProductInstancesOnViewWithMultipleDwgViewLayouts(instancesWithMultipleDwgViewLayoutsDataBuilder.MoveToConstant()));
            }
        }

        /// <summary>
        /// Returns without writing when nothing is cached or the view has no entries.
        /// </summary>
        public void ClearForView(ViewId viewId)
        {
            lock (_syncRoot)
            {
                if (!TryGetDataEntryWithCurrentData(out var instancesWithMultipleDwgViewLayoutsDataEntry, out var currentData))
                {
                    return;
                }

                if (!currentData.ProductInstancesWithMultipleDwgViewLayouts.ContainsKey(viewId))
                {
                    return;
                }

                // The snapshot is immutable, so removal happens on a copy that replaces the
                // entry's data.
                var instancesWithMultipleDwgViewLayoutsDataBuilder = ConstantDictionary.CreateBuilder(currentData.ProductInstancesWithMultipleDwgViewLayouts.AsReadOnly());

                instancesWithMultipleDwgViewLayoutsDataBuilder.Remove(viewId);

                // Writes through the entry fetched under the same lock, so no other call on this
                // instance can replace it in between.
                _productInstancesWithMultipleDwgViewLayoutsCache.UpdateData(instancesWithMultipleDwgViewLayoutsDataEntry, new ProductInstancesOnViewWithMultipleDwgViewLayouts(instancesWithMultipleDwgViewLayoutsDataBuilder.MoveToConstant()));
            }
        }

        /// <summary>
        /// Only the view name changes in each entry; instance, template and layout names are
        /// copied. Nothing is written when no data is cached or the view has no entries.
        /// </summary>
        public void UpdateViewName(ViewId viewId, string viewName)
        {
            // A null name is rejected before the lock is taken.
            Guard.ThrowIf.Argument.IsNull(viewName);

            lock (_syncRoot)
            {
                if (!TryGetDataEntryWithCurrentData(out var instancesWithMultipleDwgViewLayoutsDataEntry, out var currentData))
                {
                    return;
                }

                if (!currentData.ProductInstancesWithMultipleDwgViewLayouts.TryGetValue(viewId, out var productInstancesOnThatView))
                {
                    return;
                }

                // Builds a new inner dictionary with the same keys and each value replaced by a
                // copy that carries the new view name.
                var productInstancesWithMultipleDwgViewLayoutsDataOnCurrentView = productInstancesOnThatView.ToConstantDictionary(pair => pair.Key, pair => UpdateViewName(pair.Value, viewName));
                var productInstancesWithMultipleDwgViewLayoutsDataBuilder = ConstantDictionary.CreateBuilder(currentData.ProductInstancesWithMultipleDwgViewLayouts.AsReadOnly());

                productInstancesWithMultipleDwgViewLayoutsDataBuilder[viewId] = productInstancesWithMultipleDwgViewLayoutsDataOnCurrentView;

                _productInstancesWithMultipleDwgViewLayoutsCache.UpdateData(instancesWithMultipleDwgViewLayoutsDataEntry, new ProductInstancesOnViewWithMultipleDwgViewLayouts(productInstancesWithMultipleDwgViewLayoutsDataBuilder.MoveToConstant()));
            }
        }

        /// <summary>
        /// Read once per UpdateCacheForView call and copied into every entry built for that view.
        /// </summary>
        private readonly record struct ViewWithCurrentDwgTemplateParameters(string ViewName, string DwgTemplateName);

        /// <summary>
        /// Returns a mutable copy of the whole view map, or an empty builder when no entry or data
        /// exists. A forced refill removes only the current view, so other views keep their
        /// entries.
        /// </summary>
        private ConstantDictionary<ViewId, ConstantDictionary<ProductInstanceId, ProductInstanceWithMultipleDwgViewLayoutsData>>.Builder CreateNewDataBuilder(ViewId currentViewId, bool forceRefillViewData)
        {
            if (!TryGetDataEntryWithCurrentData(out var _, out var currentData))
            {
                return ConstantDictionary.CreateBuilder<ViewId, ConstantDictionary<ProductInstanceId, ProductInstanceWithMultipleDwgViewLayoutsData>>(0);
            }

            var instancesWithMultipleDwgViewLayoutsDataBuilder = ConstantDictionary.CreateBuilder(currentData.ProductInstancesWithMultipleDwgViewLayouts.AsReadOnly());

            if (forceRefillViewData)
            {
                instancesWithMultipleDwgViewLayoutsDataBuilder.Remove(currentViewId);
            }

            return instancesWithMultipleDwgViewLayoutsDataBuilder;
        }

        /// <summary>
        /// Succeeds only when the cache holds an entry for this repository id and that entry holds
        /// data; both outputs are null otherwise.
        /// </summary>
        private bool TryGetDataEntryWithCurrentData([NotNullWhen(true)] out IDataCacheEntry<ProductInstancesOnViewWithMultipleDwgViewLayouts>? instancesWithMultipleDwgViewLayoutsDataEntry,
                                                    [NotNullWhen(true)] out ProductInstancesOnViewWithMultipleDwgViewLayouts? currentData)
        {
            instancesWithMultipleDwgViewLayoutsDataEntry = null;
            currentData = null;

            if (!_productInstancesWithMultipleDwgViewLayoutsCache.TryGetCacheEntry(_repositoryId, out instancesWithMultipleDwgViewLayoutsDataEntry))
            {
                return false;
            }

            if (!instancesWithMultipleDwgViewLayoutsDataEntry.TryGetData(out currentData))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Static overload used by the public UpdateViewName to copy one record with a new view
        /// name.
        /// </summary>
        private static ProductInstanceWithMultipleDwgViewLayoutsData UpdateViewName(ProductInstanceWithMultipleDwgViewLayoutsData oldData, string viewName)
        {
            return new ProductInstanceWithMultipleDwgViewLayoutsData(oldData.ProductInstanceName,
                                                                    viewName,
                                                                    oldData.DwgViewTemplateName,
                                                                    oldData.SelectedLayoutName,
                                                                    oldData.AllLayoutsNames);
        }

        /// <summary>
        /// Reads the view, its current DWG view template facade and the template product, and fails
        /// if any is missing. The view name comes from GetPredefinedFacadeOrThrow, which is not a
        /// try call, so a missing IViewPath facade does not produce a false result here.
        /// </summary>
        private bool TryGetViewWithCurrentDwgTemplateParameters(IRepositoryReadConnection readConnection, ViewId viewId, out ViewWithCurrentDwgTemplateParameters parameters)
        {
            parameters = default;

            if (!readConnection.TryGetProductView(viewId, out var productView))
            {
                return false;
            }

            if (!productView.TryGetPredefinedFacade<ICurrentDwgViewTemplate>(out var currentDwgViewTemplate) ||
                !readConnection.TryGetProduct(currentDwgViewTemplate.TemplateProductId.ModelId, out var dwgViewTemplate))
            {
                return false;
            }

            parameters = new ViewWithCurrentDwgTemplateParameters(productView.GetPredefinedFacadeOrThrow<IViewPath>().ViewName, dwgViewTemplate.GetProductName());

            return true;
        }

        /// <summary>
        /// On failure data is left as Empty. The layoutNames dictionary is the caller's shared
        /// cache of layout names, which is filled on each miss. The list of all matched layout
        /// names is stored as given.
        /// </summary>
        private static bool TryCreateData(ProductInstanceId productInstanceId, ViewWithCurrentDwgTemplateParameters viewParameters, ProductInstanceId selectedGraphicalLayoutId, ConstantList<string> allMatchedGraphicalLayoutNames, IRepositoryReadConnection readConnection, Dictionary<ProductInstanceId, string> layoutNames, out ProductInstanceWithMultipleDwgViewLayoutsData data)
        {
            data = ProductInstanceWithMultipleDwgViewLayoutsData.Empty;

            if (!readConnection.TryGetProductInstance(productInstanceId, out var productInstance))
            {
                return false;
            }

            if (!layoutNames.TryGetValue(selectedGraphicalLayoutId, out var layoutName))
            {
                if (!readConnection.TryGetProductInstance(selectedGraphicalLayoutId, out var layout))
                {
                    return false;
                }

                layoutName = layout.GetProductInstanceName();
                // Add cannot hit a duplicate because this branch runs only when the key was just
                // found absent.
                layoutNames.Add(selectedGraphicalLayoutId, layoutName);
            }

            data = new ProductInstanceWithMultipleDwgViewLayoutsData(productInstance.GetProductInstanceName(),
                                                                    viewParameters.ViewName,
                                                                    viewParameters.DwgTemplateName,
                                                                    layoutName,
                                                                    allMatchedGraphicalLayoutNames);

            return true;
        }
    }
}
