/*
 * Turns a collection of repository object ids into project-level outdated linear volume data.
 * CreateData wraps each id in an InstanceId and gets or adds its entry through the injected
 * concurrent cache access, then freezes the entries into a constant list. ConfigureRouter declares
 * the input for CreateData: the Id of every product matching
 * IProductForOutdatedLinearVolumeFoundDescription, selected lightweight, plus the additional data
 * RouterSelectors.SelectAdditionalData adds.
 */
using System.Collections.Generic;
using System.Linq;

using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.CacheControllers
{
    [RepositoryDataCacheController]
    internal sealed partial class ConcurrentProjectOutdatedLinearVolumeCacheController
        : IConcurrentRepositoryCacheController<
            IReadOnlyCollection<RepositoryObjectId>,
            ProjectOutdatedLinearVolumeData>
    {
        public ConcurrentProjectOutdatedLinearVolumeCacheController(
            IConcurrentCacheAccess<OutdatedLinearVolumeData> outdatedLinearVolumeDataCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(outdatedLinearVolumeDataCacheAccess, nameof(outdatedLinearVolumeDataCacheAccess));

            _outdatedLinearVolumeDataCacheAccess = outdatedLinearVolumeDataCacheAccess;
        }

        public ProjectOutdatedLinearVolumeData CreateData(
            IReadOnlyCollection<RepositoryObjectId> data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // The builder is sized to data.Count because Select yields exactly one entry per id,
            // so no growth is needed.
            var builder = Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<IDataCacheEntry<OutdatedLinearVolumeData>>(
                data.Count);

            // Entries keep the enumeration order of data, and a repeated id takes its own position
            // in the list.
            builder.AddRange(data.Select(id => _outdatedLinearVolumeDataCacheAccess.GetOrAddDataCacheEntry(new InstanceId(id))));

            return new ProjectOutdatedLinearVolumeData(builder.MoveToConstant());
        }

        public IRepositoryDescriptionRouter<IReadOnlyCollection<RepositoryObjectId>> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // The id selector and the additional-data selector together form the router whose
            // output CreateData receives.
            return router
                .With<RepositoryObjectId>(
                    selector => selector
                        .SelectProducts<IProductForOutdatedLinearVolumeFoundDescription>()
                        .SelectLightweight(data => data.Id))
                .SelectLightweight(RouterSelectors.SelectAdditionalData);
        }
    }

}
