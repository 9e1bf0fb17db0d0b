/*
 * Supplies two concurrent caches for table views. The profile controller turns each
 * table-view-profile product description into a built TableViewProfile, and its router feeds it
 * only those descriptions. The view controller is keyed by an id pair that its router takes from
 * each view that points at a current table-view profile. Its CreateData does not build a profile
 * itself; it asks the TableViewProfile, TableTemplate and nested-instance caches for their entries
 * and combines them into one TableViewContent.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView;
using Eldeza.Bim.Descriptions;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.TableView.ProfileDataBuilding;

namespace Eldeza.Bim.CacheControllers
{
    [ProductDataCacheController]
    sealed class ConcurrentTableViewProfileDataCacheController : IConcurrentProductCacheController<ITableViewProfileProductDescription, TableViewProfile>
    {
        /// <summary>
        /// Does the actual building; this controller only repackages description fields for it.
        /// </summary>
        private readonly IConcurrentTableViewProfileBuilder _profileBuilder;

        public ConcurrentTableViewProfileDataCacheController(IConcurrentTableViewProfileBuilder profileBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(profileBuilder, nameof(profileBuilder));
            _profileBuilder = profileBuilder;
        }

        /// <summary>
        /// Copies the description's fields one for one into a build input and returns whatever the
        /// builder produces. The name is passed as its plain string (Name.Name), not as the name
        /// object. Null input is rejected before any field is read.
        /// </summary>
        public TableViewProfile CreateData(ITableViewProfileProductDescription data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            var buildInput = new TableViewProfileBuildInput(
                data.Profile,
                data.Name.Name,
                data.Columns,
                data.Groups,
                data.Reflections,
                data.Filters,
                data.FiltersByFamily,
                data.FiltersByPropertyConditions,
                data.FiltersByPropertyExpressions,
                data.FiltersByReferencedObjects);
            return _profileBuilder.Build(buildInput);
        }

        /// <summary>
        /// Narrows the router to table-view-profile products and picks the description itself, the
        /// second tuple item, as the data handed to CreateData.
        /// </summary>
        public IProductDescriptionRouter<ITableViewProfileProductDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));
            return router
                .ForProducts<ITableViewProfileProductDescription>()
                .SelectLightweight(d => d.Item2);
        }

    }

    [ViewDataCacheController]
    sealed class ConcurrentTableViewCacheController : IConcurrentViewCacheController<
        (RepositoryObjectId ViewId, ProductId ProfileProductId), TableViewContent>
    {
        /// <summary>
        /// Caches this controller reads from instead of computing the profile, template or
        /// instances itself.
        /// </summary>
        private readonly IConcurrentCacheAccess<IProductWithNestedInstances> _nestedInstancesCacheAccess;
        private readonly IConcurrentCacheAccess<TableViewProfile> _tableViewProfileCacheAccess;
        private readonly IConcurrentCacheAccess<TableTemplate> _tableTemplateCacheAccess;

        public ConcurrentTableViewCacheController(
            IConcurrentCacheAccess<IProductWithNestedInstances> nestedInstancesCacheAccess,
            IConcurrentCacheAccess<TableViewProfile> tableViewProfileCacheAccess,
            IConcurrentCacheAccess<TableTemplate> tableTemplateCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(nestedInstancesCacheAccess, nameof(nestedInstancesCacheAccess));
            Guard.ThrowIf.Argument.IsNull(tableViewProfileCacheAccess, nameof(tableViewProfileCacheAccess));
            Guard.ThrowIf.Argument.IsNull(tableTemplateCacheAccess, nameof(tableTemplateCacheAccess));
            _nestedInstancesCacheAccess = nestedInstancesCacheAccess;
            _tableViewProfileCacheAccess = tableViewProfileCacheAccess;
            _tableTemplateCacheAccess = tableTemplateCacheAccess;
        }

        /// <summary>
        /// The profile and the template are both looked up by the same profile product id,
        /// converted with AsUntyped to the untyped key those caches take. The nested instances are
        /// looked up by the first id wrapped as an InstanceId. The key is a value tuple, so there
        /// is no null check here.
        /// </summary>
        public TableViewContent CreateData((RepositoryObjectId ViewId, ProductId ProfileProductId) data)
        {
            return new TableViewContent(
              _tableViewProfileCacheAccess.GetOrAddDataCacheEntry(data.ProfileProductId.AsUntyped()),
              _tableTemplateCacheAccess.GetOrAddDataCacheEntry(data.ProfileProductId.AsUntyped()),
              _nestedInstancesCacheAccess.GetOrAddDataCacheEntry(new InstanceId(data.ViewId))
              );
        }

        /// <summary>
        /// Accepts any product and keeps only views that carry a current table-view profile. The
        /// key pairs Item1.Item2.Id with the ProfileProductId of that current profile, so switching
        /// a view to another profile yields a different key.
        /// </summary>
        public IViewDescriptionRouter<(RepositoryObjectId ViewId, ProductId ProfileProductId)> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));
            return router
              .ForProducts<IAnyProductDescription>()
              .ForViews<IViewWithCurrentTableViewProfileDescription>()
              .SelectLightweight(
                  data => (data.Item1.Item2.Id, data.Item2.CurrentTableViewProfile.ProfileProductId)
                  );
        }
    }

}
