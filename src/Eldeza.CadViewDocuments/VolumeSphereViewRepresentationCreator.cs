/*
 * Builds a VolumeSphereViewRepresentation for each sphere family entry in a space view, handing it
 * the creator's event publisher, the two cache entries and a tessellator from the injected
 * factory. Both dependencies are null-checked once in the constructor and kept in fields for every
 * later call.
 */
using Eldeza.Container;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments
{
  /// <summary>
  /// Builds sphere representations for space views, each with the project's tessellator for the creator's resolution.
  /// </summary>
  [InstancePerRequest(typeof(IApplicationLifetimeTag))]
  internal sealed class VolumeSphereViewRepresentationCreator
    : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<ISpaceSphere>>
  {
    /// <summary>
    /// Mesh resolution passed to the tessellator factory; raising either value adds faces to every
    /// sphere drawn.
    /// </summary>
    private const int HorizontalLines = 20;
    private const int VerticalLines = 20;

    public VolumeSphereViewRepresentationCreator(
      IConcurrentEventPublisher eventPublisher,
      IConcurrentSphereTessellatorFactory sphereTessellatorFactory)
    {
      Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
      Guard.ThrowIf.Argument.IsNull(sphereTessellatorFactory, nameof(sphereTessellatorFactory));

      _eventPublisher = eventPublisher;
      _sphereTessellatorFactory = sphereTessellatorFactory;
    }

    protected override IViewRepresentation CreateViewRepresentation(
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceSphere>> objectData,
      IDataCacheEntry<ISpaceDwgViewData> viewData,
      IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
      IConcurrentRepresentationFactory representationFactory,
      RepresentationCreationContext creationContext)
    {
      // Both cache entries go straight into the new representation, so a null is rejected here
      // rather than inside it.
      Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
      Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));

      // A tessellator is requested from the factory on every call at the fixed 20 by 20
      // resolution; the parent product instance, representation factory and creation context
      // arguments are not passed on.
      return new VolumeSphereViewRepresentation(
        _eventPublisher,
        objectData,
        viewData,
        _sphereTessellatorFactory.Create(HorizontalLines, VerticalLines));
    }

    /// <summary>
    /// Set once in the constructor and shared by every representation this creator builds.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentSphereTessellatorFactory _sphereTessellatorFactory;
  }
}
