/*
 * Combines several inner view representations into one temporary representation that invalidates
 * and draws them together.
 */
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.CommonValueObjects;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

/// <summary>
///     Represents a view representation for automatic trace routing.
/// </summary>
internal sealed class AutomaticTraceViewRepresentation : IAutomaticTraceViewRepresentation, ITemporaryViewRepresentation
{
	private readonly ConstantList<IViewRepresentation> _innerRepresentations;

	public AutomaticTraceViewRepresentation(
		IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
		ConstantList<IViewRepresentation> innerRepresentations)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(innerRepresentations.IsValid);
		Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry);

		_innerRepresentations = innerRepresentations;
		DwgViewDataEntry = dwgViewDataEntry;
	}

	public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

	/// <summary>
	/// Forwards invalidation to each inner representation, refreshing both its CAD parts and its
	/// graphic parts; an empty list does nothing.
	/// </summary>
	public void Invalidate(CadController cadController, GraphicController graphicController)
	{
		foreach (var innerRepresentation in _innerRepresentations)
		{
			innerRepresentation.InvalidateCadParts(cadController);
			innerRepresentation.InvalidateGraphicParts(graphicController);
		}
	}

	public void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController)
	{
		Guard.ThrowIf.Argument.IsNull(worldDraw);

		// Every inner representation draws through this wrapper rather than through the caller's
		// world draw, so all of them share the Color.TranslucentGray setting.
		var intermediateWorldDraw = new ElementHighlightGiWorldDraw(
			worldDraw,
			Color.TranslucentGray);

		foreach (var innerRepresentation in _innerRepresentations)
		{
			// No grip offsets are supplied, and each part is drawn in visualization mode with the
			// minimum precision range.
			innerRepresentation.SubWorldDraw(intermediateWorldDraw, entityController, GripOffsetsProvider<ICustomGripData>.Empty, EntityDrawContext.Visualization(PrecisionRange.MinRange));
		}
	}
}
