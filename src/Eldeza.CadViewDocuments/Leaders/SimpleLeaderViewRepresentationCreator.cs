/*
 * Builds the view representation for simple leaders from cached leader data and view data. It
 * holds the event publisher and leader position provider given to it and passes the same two
 * services to every representation it creates.
 */
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Core.Container;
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
/// The container creates this creator per request within the application lifetime scope.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SimpleLeaderViewRepresentationCreator :
   RepresentationCreator<ISpaceDwgViewData,
     ILeaderGraphicData<ISimpleLeader>>
{
  private readonly IConcurrentEventPublisher _eventPublisher;
  private readonly IConcurrentLeaderGlobalPositionProvider _leaderGlobalPositionProvider;

  public SimpleLeaderViewRepresentationCreator(
    IConcurrentEventPublisher eventPublisher,
    IConcurrentLeaderGlobalPositionProvider leaderGlobalPositionProvider
    )
  {
    Guard.ThrowIf.Argument.IsNull(
      leaderGlobalPositionProvider,
      nameof(leaderGlobalPositionProvider));
    Guard.ThrowIf.Argument.IsNull(eventPublisher,
                                  nameof(eventPublisher));

    _eventPublisher = eventPublisher;
    _leaderGlobalPositionProvider = leaderGlobalPositionProvider;
  }

  /// <summary>
  /// Each call returns a new representation bound to the given cache entries; only the object and
  /// view data are checked for null here.
  /// </summary>
  protected override IViewRepresentation CreateViewRepresentation(
    IDataCacheEntry<ILeaderGraphicData<ISimpleLeader>> objectData,
    IDataCacheEntry<ISpaceDwgViewData> viewData,
    IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
    IConcurrentRepresentationFactory representationFactory,
    RepresentationCreationContext creationContext)
  {
    Guard.ThrowIf.Argument.IsNull(objectData,
                                  nameof(objectData));
    Guard.ThrowIf.Argument.IsNull(viewData,
                                  nameof(viewData));

    return new SimpleLeaderViewRepresentation(
      _eventPublisher,
      _leaderGlobalPositionProvider,
      objectData,
      viewData);
  }
}
