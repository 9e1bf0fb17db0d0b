/*
 * Creates square volume representations for space drawing views. Each one pairs a square's family
 * data entry with its view data and the event publisher held since construction.
 */
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewDocuments
{
  [InstancePerRequest(typeof(IApplicationLifetimeTag))]
  internal sealed class VolumeSquareViewRepresentationCreator
    : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<ISpaceSquare>>
  {
    public VolumeSquareViewRepresentationCreator(IConcurrentEventPublisher eventPublisher)
    {
      Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

      _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// Each call builds a new representation, and the only state shared across them is the event
    /// publisher.
    /// </summary>
    protected override IViewRepresentation CreateViewRepresentation(
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceSquare>> objectData,
      IDataCacheEntry<ISpaceDwgViewData> viewData,
      IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
      IConcurrentRepresentationFactory representationFactory,
      RepresentationCreationContext creationContext)
    {
      Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
      Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));

      return new VolumeSquareViewRepresentation(
        _eventPublisher,
        objectData,
        viewData);
    }

    /// <summary>
    /// Set once in the constructor and handed to every representation this creator returns.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;
  }
}
