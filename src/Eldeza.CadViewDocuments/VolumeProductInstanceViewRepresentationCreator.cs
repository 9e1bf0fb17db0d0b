/*
 * Builds volume product instance representations for space drawing views. The constructor stores
 * the shared collaborators. Each creation call combines them with per-call inputs: the entry for
 * the instance, its view data, the factory and the creation context. For every representation it
 * asks the explorer provider for an explorer keyed by that instance's id.
 */
using System.Collections.Generic;

using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.ValueObjects.Common;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewDocuments
{
  [InstancePerRequest(typeof(IApplicationLifetimeTag))]
  internal sealed class VolumeProductInstanceViewRepresentationCreator
    : RepresentationCreator<ISpaceDwgViewData, IProductInstanceData>
  {
    public VolumeProductInstanceViewRepresentationCreator(
      IConcurrentEventPublisher eventPublisher,
      IConcurrentGsMarkerFactory gsMarkerFactory,
      IReadOnlyList<IAdditionalOsnapPointsProvider> additionalOsnapPointsProviders,
      IConcurrentProductInstanceExplorerProvider productInstanceExplorerProvider)
    {
      Guard.ThrowIf.Argument.IsNull(productInstanceExplorerProvider, nameof(productInstanceExplorerProvider));
      Guard.ThrowIf.Argument.IsNull(gsMarkerFactory, nameof(gsMarkerFactory));
      Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
      Guard.ThrowIf.Argument.IsNull(additionalOsnapPointsProviders, nameof(additionalOsnapPointsProviders));

      _eventPublisher = eventPublisher;
      _gsMarkerFactory = gsMarkerFactory;
      _additionalOsnapPointsProviders = additionalOsnapPointsProviders;
      _productInstanceExplorerProvider = productInstanceExplorerProvider;
    }

    /// <summary>
    /// Guards the four inputs the representation needs before building it. All representations
    /// created here share the same publisher, marker factory and osnap provider list.
    /// </summary>
    protected override IViewRepresentation CreateViewRepresentation(
      IDataCacheEntry<IProductInstanceData> objectData,
      IDataCacheEntry<ISpaceDwgViewData> viewData,
      IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
      IConcurrentRepresentationFactory representationFactory,
      RepresentationCreationContext creationContext)
    {
      Guard.ThrowIf.Argument.IsNull(creationContext, nameof(creationContext));
      Guard.ThrowIf.Argument.IsNull(representationFactory, nameof(representationFactory));
      Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
      Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));

      // A new representation is built on each call, so two calls for the same entry yield two
      // distinct objects.
      return new VolumeProductInstanceViewRepresentation(
        _eventPublisher,
        creationContext,
        representationFactory,
        _productInstanceExplorerProvider.ForInstance(new ProductInstanceId(objectData.Id)),
        objectData,
        viewData,
        _gsMarkerFactory,
        _additionalOsnapPointsProviders);
    }

    /// <summary>
    /// Collaborators set once in the constructor and reused for every representation this creator
    /// builds.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentGsMarkerFactory _gsMarkerFactory;
    private readonly IReadOnlyList<IAdditionalOsnapPointsProvider> _additionalOsnapPointsProviders;
    private readonly IConcurrentProductInstanceExplorerProvider _productInstanceExplorerProvider;
  }
}
