/*
 * Specializes the generic concurrent data cache for element graphic symbol data. Its identifier
 * type is ElementGraphicSymbolDataId, and each entry it initializes gets a concurrent element
 * graphic symbol data controller.
 */
using System;

using Eldeza.ModelsRepository.DataCache.DataController;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    internal sealed class ConcurrentElementGraphicSymbolDataCache : ConcurrentDataCache<IElementGraphicSymbolData>
    {
        public override Type DataId { get; } = typeof(ElementGraphicSymbolDataId);

        public ConcurrentElementGraphicSymbolDataCache(
            IProductViewDataAccess productViewDataAccess,
            ISystemFamilyDataAdapterFactory systemFamilyDataAdapterFactory)
        : base(productViewDataAccess, systemFamilyDataAdapterFactory)
        {
        }

        protected override void InitializeDataCacheEntryCore(IDataCacheEntry<IElementGraphicSymbolData> entry, InstanceId id)
        {
            // The entry is passed to the controller that becomes its value, together with the
            // instance id and the base class's family pool context.
            entry.Value = new ConcurrentElementGraphicSymbolDataController(entry, id, _familyPoolContext);
        }
    }
}
