/*
 * Contract for a temporary view: it exposes the cache entry holding its DWG view data and draws
 * itself through a world-draw context and an entity controller.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities.TemporaryEntity
{
    public interface
        ITemporaryViewRepresentation
    {
        IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

        void SubWorldDraw(
            IGiWorldDraw worldDraw,
            EntityController entityController);
    }
}
