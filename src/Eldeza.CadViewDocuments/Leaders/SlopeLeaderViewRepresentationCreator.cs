/*
 * Builds slope leader view representations. The dependency container gives one instance per
 * request within the application lifetime scope. It keeps the event publisher and leader position
 * provider it receives. It passes them, together with each leader's data cache entry and view data
 * entry, to a new SlopeLeaderViewRepresentation. The parent product data, representation factory
 * and creation context it receives are not passed on. Each call yields a fresh representation, so
 * no drawing state is shared between leaders.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments.Leaders;

/// <summary>
/// The lifetime tag ties instances to the application lifetime scope.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SlopeLeaderViewRepresentationCreator
    : RepresentationCreator<ISpaceDwgViewData, ILeaderGraphicData<ISlopeLeader>>
{
    /// <summary>
    /// Shared across every representation this creator builds.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentLeaderGlobalPositionProvider _leaderGlobalPositionProvider;

    public SlopeLeaderViewRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        IConcurrentLeaderGlobalPositionProvider leaderGlobalPositionProvider)
    {
        eventPublisher.ThrowIfNull();
        leaderGlobalPositionProvider.ThrowIfNull();

        _eventPublisher = eventPublisher;
        _leaderGlobalPositionProvider = leaderGlobalPositionProvider;
    }

    /// <summary>
    /// Validates both data entries and returns a new representation for them. The leader data entry
    /// becomes the representation's data cache.
    /// </summary>
    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<ILeaderGraphicData<ISlopeLeader>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext)
    {
        objectData.ThrowIfNull();
        viewData.ThrowIfNull();

        return new SlopeLeaderViewRepresentation(_eventPublisher, _leaderGlobalPositionProvider, objectData,
            viewData);
    }
}
