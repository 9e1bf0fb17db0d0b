/*
 * Wraps a product instance's stored data into bound instance data that pairs the instance's
 * transformation with its visibility data. The transformation comes from the injected provider and
 * is looked up through the caller's read access. Visibility is read from the incoming entry when
 * it holds data. The result is wrapped in a cacheless entry under the same id.
 */
using System.Collections.Immutable;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.SpaceModel;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class BoundInstanceDataCreator : IBoundInstanceDataCreator
    {
        private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;

        public BoundInstanceDataCreator(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
        {
            Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));

            _instanceTransformationProvider = instanceTransformationProvider;
        }

        /// <summary>
        /// The incoming entry's Id serves both as the ProductInstanceId for the transformation
        /// lookup and as the id of the returned entry, so input and output stay correlated; a null
        /// argument throws before any lookup.
        /// </summary>
        public IDataCacheEntry<IBoundProductInstanceData> Create(IRepositoryReadAccess readAccess, IDataCacheEntry<IProductInstanceData> productInstanceDataEntry)
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceDataEntry, nameof(productInstanceDataEntry));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            var data = new BoundProductInstanceData(
                _instanceTransformationProvider.GetProductInstanceTransformation(readAccess, new ProductInstanceId(productInstanceDataEntry.Id)),
                GetVisibilityData(productInstanceDataEntry));
            return Eldeza.CachelessDataCacheEntryBuilding.CachelessDataCacheEntry.FromData(productInstanceDataEntry.Id, data);
        }

        private static IDataCacheEntry<IProductInstanceVisibilityData> GetVisibilityData(IDataCacheEntry<IProductInstanceData> productInstanceDataEntry)
        {
            // When the entry carries no data, visibility falls back to a new entry with an empty
            // ViewId array, so a missing payload yields empty visibility instead of failing the
            // whole creation.
            if (productInstanceDataEntry.TryGetData(out var productInstanceData))
            {
                return productInstanceData.VisibilityByFamiliesData;
            }

            var visibilityDataEntry = Eldeza.CachelessDataCacheEntryBuilding.CachelessDataCacheEntry.FromData(
                    new ProductInstanceVisibilityData(ImmutableArray<ViewId>.Empty));
            return visibilityDataEntry;
        }
    }
}
