/*
 * Creates the multiline leader view representation for a leader's cached graphic data and the view
 * it appears in. The event publisher and global position provider are injected once and shared by
 * every representation this creator builds. Each call supplies its own pair of cache entries.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments.Leaders
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class MultilineLeaderViewRepresentationCreator :
        RepresentationCreator<ISpaceDwgViewData, ILeaderGraphicData<IMultilineLeader>>
    {
        /// <summary>
        /// Kept for the lifetime of this creator and handed to each representation it creates.
        /// </summary>
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentLeaderGlobalPositionProvider _globalPositionProvider;

        public MultilineLeaderViewRepresentationCreator(IConcurrentEventPublisher eventPublisher,
            IConcurrentLeaderGlobalPositionProvider globalPositionProvider)
        {
            Guard.ThrowIf.Argument.IsNull(
                globalPositionProvider, nameof(globalPositionProvider));

            Guard.ThrowIf.Argument.IsNull(
                eventPublisher, nameof(eventPublisher));

            _eventPublisher = eventPublisher;
            _globalPositionProvider = globalPositionProvider;
        }

        /// <summary>
        /// Returns a new representation on each call, built from the object and view cache entries
        /// and the two shared services. A null object or view entry throws here before the
        /// representation is constructed.
        /// </summary>
        protected override IViewRepresentation CreateViewRepresentation(
            IDataCacheEntry<ILeaderGraphicData<IMultilineLeader>> objectData,
            IDataCacheEntry<ISpaceDwgViewData> viewData,
            IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
            IConcurrentRepresentationFactory representationFactory,
            RepresentationCreationContext creationContext)
        {
            Guard.ThrowIf.Argument.IsNull(
                objectData, nameof(objectData));

            Guard.ThrowIf.Argument.IsNull(
                viewData, nameof(viewData));

            return new MultilineLeaderViewRepresentation(_eventPublisher, _globalPositionProvider, objectData, viewData);
        }
    }
}
