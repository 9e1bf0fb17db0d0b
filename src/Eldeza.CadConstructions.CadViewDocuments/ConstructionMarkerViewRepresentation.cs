/*
 * Draws one construction marker as the axes from ConstructionMarkerGeometry, placed by a
 * transformation kept together with its bounding box in an immutable state record. Drawing and
 * bounds both read that one record, so a marker without state draws nothing and reports
 * BoundingBox3D.None. The marker cannot be transformed directly and defaults to layer 0.
 */
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.EventBroker;

namespace Eldeza.CadConstructions.CadViewDocuments;

/// <summary>
/// Маркер конструкции
/// (например: участок, здание, секция здания, уровень).
/// Отображается осями координат.
/// </summary>
internal sealed class ConstructionMarkerViewRepresentation<TConstruction> : SpaceFamilyViewRepresentationWithDefaultGrips<TConstruction>
	where TConstruction : class, IConstruction
{
    internal ConstructionMarkerViewRepresentation(IConcurrentEventPublisher eventPublisher,
	IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<TConstruction>> familyDataCache,
	IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
	IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
	: base(eventPublisher, familyDataCache, dwgViewData)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
		Guard.ThrowIf.Argument.IsNull(familyDataCache);
		Guard.ThrowIf.Argument.IsNull(dwgViewData);
		Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);

		_scalingMatrixCalculator = scalingMatrixCalculator;
	}

	#region Overriden methods

	public override bool IsTransformable => false;

	protected override Layer DefaultLayer => Layer.Layer_0;

	protected override bool WorldDrawImpl(IGiWorldDraw worldDraw,
		EntityController entityController,
		EntityDrawContext drawContext,
		TConstruction familyData)
	{
		Guard.ThrowIf.Argument.IsNull(worldDraw);

		// Read the volatile field once, so the null check, the transform and the drawing all use
		// the same snapshot even if another thread replaces it.
		var localState = _state;
		if (localState == null)
		{
			return true;
		}

		// Each early exit returns true, as a completed draw does; the axes are skipped in fast
		// view and when the view data asks to hide auxiliary graphics.
		if (drawContext.EntityDrawKind == EntityDrawKind.FastView)
		{
			return true;
		}

		if (DwgViewDataEntry.GetHideAuxiliaryGraphics())
		{
			return true;
		}

		var geometry = worldDraw.Geometry();

		// DrawAxes adds each axis transform on top of this one; it is removed when the method
		// returns.
		using var _ = geometry.UsingModelTransform(localState.Transformation);
		ConstructionMarkerGeometry.DrawAxes(worldDraw, geometry);

		return true;
	}

	protected override BoundingBox3D GetBoundBoxImpl(TConstruction familyData)
	{
		return _state?.BoundingBox ?? BoundingBox3D.None;
	}

	#endregion

	#region Internal types

	/// <summary>
	/// Transformation and box are published together as one record, so readers never see one
	/// updated without the other.
	/// </summary>
	private sealed record MarkerDrawState(
		TransformationMatrixStruct Transformation,
		BoundingBox3D BoundingBox);

	#endregion

	#region Fields

	private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

	private volatile MarkerDrawState? _state;
	#endregion
}
