/*
 * Specializes the generic concurrent data cache for DWG view data. It reports DwgViewDataId as its
 * identifier type and gives each entry it initializes a concurrent DWG view data controller.
 */
using System;

using Eldeza.ModelsRepository.DataCache.CachedObjectsPool;
using Eldeza.ModelsRepository.DataCache.DataController;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductViewsFamilies;

using Prisarix.Common.Guard;
using Prisarix.Common.Scaffolding;

using DwgViewDataId = Eldeza.ModelsRepository.BasicData.ProductViews.DwgViewDataId;
using IDwgViewData = Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
   internal sealed class ConcurrentDwgViewDataCache: ConcurrentDataCache<IDwgViewData>
    {
        public override Type DataId { get; } = typeof(DwgViewDataId);

        public ConcurrentDwgViewDataCache(
            IProductViewDataAccess productViewDataAccess,
            ISystemFamilyDataAdapterFactory systemFamilyDataAdapterFactory)
        : base(productViewDataAccess, systemFamilyDataAdapterFactory)
        {
        }

        protected override void InitializeDataCacheEntryCore(IDataCacheEntry<IDwgViewData> entry, InstanceId id)
        {
            // The controller is given the same entry whose value it becomes. It also gets the
            // instance id and the family pool context inherited from the base class.
            entry.Value = new ConcurrentDwgViewDataController(entry, id, _familyPoolContext);
        }
    }
}
