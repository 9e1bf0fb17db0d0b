/*
 * Abstract factory shared by the site, building, section, level and custom marker creators.
 * Subclasses only fix TConstruction. This base keeps the event publisher and scaling calculator
 * and passes them into every ConstructionMarkerViewRepresentation it creates.
 */
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;

namespace Eldeza.CadConstructions.CadViewDocuments;

internal abstract class ConstructionMarkerViewRepresentationCreator<TConstruction> : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<TConstruction>>
	where TConstruction : class, IConstruction
{
	#region Fields

	private readonly IConcurrentEventPublisher _eventPublisher;

	private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

	#endregion

	protected ConstructionMarkerViewRepresentationCreator(IConcurrentEventPublisher eventPublisher,
		IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
		Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);

		_eventPublisher = eventPublisher;
		_scalingMatrixCalculator = scalingMatrixCalculator;
	}

	#region Overriden methods

	/// <summary>
	/// Each call returns a new representation bound to the given family data and view data cache
	/// entries, with the creator's shared dependencies.
	/// </summary>
	protected override IViewRepresentation CreateViewRepresentation(
		IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<TConstruction>> objectData,
		IDataCacheEntry<ISpaceDwgViewData> viewData,
		IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
		IConcurrentRepresentationFactory representationFactory,
		RepresentationCreationContext creationContext)
	{
		// Only these two entries are guarded because only they reach the representation, whose
		// constructor checks them again.
		Guard.ThrowIf.Argument.IsNull(objectData);
		Guard.ThrowIf.Argument.IsNull(viewData);

		return new ConstructionMarkerViewRepresentation<TConstruction>(
			_eventPublisher, objectData, viewData, _scalingMatrixCalculator);
	}

	#endregion
}
