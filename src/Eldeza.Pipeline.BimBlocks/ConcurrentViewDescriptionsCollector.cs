/*
 * Collects the optional descriptions of views into per-model lists. The views-of-product
 * dependency supplies view ids, and each description comes from the view-description block.
 * Changed view ids are mapped to distinct model ids, so each affected model is gathered once.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;
using Eldeza.Pipeline.BasicBlocks;

namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ConcurrentViewDescriptionsCollector<TDescription> : ConcurrentListAggregationBlock<ModelId, 
        RepositoryObjectId, TDescription>
    {
        public ConcurrentViewDescriptionsCollector(
            IDependency<IConcurrentViewsOfProductProvider> viewsInsideProductProvider,
            IDependency<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TDescription>>> viewDescriptionProvider) :
            base(viewsInsideProductProvider, viewDescriptionProvider, x => x.Select(Bim.RouterSelectors.RepositoryObjectIdToModelId).Distinct())
        {
            Guard.ThrowIf.Argument.IsNull(viewDescriptionProvider);
            Guard.ThrowIf.Argument.IsNull(viewsInsideProductProvider);
        }
    }
}
