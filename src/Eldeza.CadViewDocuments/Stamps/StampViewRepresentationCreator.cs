/*
 * Creates a stamp view representation for a space DWG view. It holds the event publisher, the
 * stamp parts provider and the scaling matrix calculator, each injected once, and passes them into
 * every new StampViewRepresentation together with the stamp data entry and the view data entry.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments.Stamps;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class StampViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IStampData>
{
	private readonly IConcurrentEventPublisher                                  _eventPublisher;
	private readonly IConcurrentStampPartsProvider                              _stampPartsProvider;
	private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

	public StampViewRepresentationCreator(
			IConcurrentEventPublisher eventPublisher, IConcurrentStampPartsProvider stampPartsProvider,
			IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
		Guard.ThrowIf.Argument.IsNull(stampPartsProvider);
		Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
		_eventPublisher         = eventPublisher;
		_stampPartsProvider     = stampPartsProvider;
		_scalingMatrixCalculator = scalingMatrixCalculator;
	}

	/// <summary>
	/// Only the stamp data entry and the view data entry are checked here; the representation's
	/// constructor checks all five of its arguments again. The parent product data, the factory and
	/// the creation context do not reach the new representation.
	/// </summary>
	protected override IViewRepresentation CreateViewRepresentation(
		IDataCacheEntry<IStampData> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData>? parentProductInstanceData, 
		IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext)
	{
		Guard.ThrowIf.Argument.IsNull(objectData);
		Guard.ThrowIf.Argument.IsNull(viewData);

		return new StampViewRepresentation(
			_eventPublisher, objectData, viewData, _stampPartsProvider, _scalingMatrixCalculator);
	}
}
