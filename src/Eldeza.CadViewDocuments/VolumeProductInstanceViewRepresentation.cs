/*
 * Represents a product instance in a space drawing view and supplies its grips. Construction
 * passes everything to the base representation. Grip lookup reads the base's data cache slice and
 * transformation and hands both to a volume-specific grip provider.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataCache.ProductViews;

using Prisarix.Common.ValueObjects.Common;

#nullable disable

namespace Eldeza.CadViewDocuments
{
  public sealed class VolumeProductInstanceViewRepresentation : ProductInstanceViewRepresentation
  {
    public VolumeProductInstanceViewRepresentation(
      IConcurrentEventPublisher eventPublisher,
      RepresentationCreationContext creationContext,
      IConcurrentRepresentationFactory representationFactory,
      IProductInstanceExplorer productInstanceExplorer,
      IDataCacheEntry<IProductInstanceData> productInstanceDataModel,
      IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
      IConcurrentGsMarkerFactory gsMarkerFactory,
      IReadOnlyList<IAdditionalOsnapPointsProvider> additionalOsnapPointsProviders)
      : base(eventPublisher, creationContext, representationFactory, productInstanceExplorer, productInstanceDataModel,
        dwgViewData, gsMarkerFactory, additionalOsnapPointsProviders)
    {
      // These checks run only after the base constructor has already been given the same
      // arguments.
      Guard.ThrowIf.Argument.IsNull(creationContext, nameof(creationContext));
      Guard.ThrowIf.Argument.IsNull(productInstanceExplorer, nameof(productInstanceExplorer));
      Guard.ThrowIf.Argument.IsNull(gsMarkerFactory, nameof(gsMarkerFactory));
      Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
      Guard.ThrowIf.Argument.IsNull(representationFactory, nameof(representationFactory));
      Guard.ThrowIf.Argument.IsNull(productInstanceDataModel, nameof(productInstanceDataModel));
      Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
      Guard.ThrowIf.Argument.IsNull(additionalOsnapPointsProviders, nameof(additionalOsnapPointsProviders));
    }

    /// <summary>
    /// Reports grips only while a data cache slice is present. Otherwise it returns false with
    /// grips set to null, as the MaybeNullWhen attribute declares.
    /// </summary>
    protected override bool TryGetGrips(
      [MaybeNullWhen(false)] out ViewRepresentationGripPack grips)
    {
      if (DataCacheSlice != null)
      {
        // The current transformation is read once, so the provider places the grips with the
        // matrix in effect at this call.
        TransformationMatrix transformationMatrix = Transformation;
        grips = VolumeProductInstanceGripProvider.GetGrips(DataCacheSlice, transformationMatrix);
        return true;
      }

      grips = null;
      return false;
    }
  }
}
