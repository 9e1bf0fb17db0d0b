/*
 * Shows a stamp in a space DWG view and hands layout, drawing, bounds, snapping and persistence to
 * a StampPage built from the stamp parts provider. InvalidateCadPartsInner gives the page the
 * frame format, the table kinds to show, the sheet sources and the stamp texts.
 * InvalidateGraphicPartsInner then lays the page out at the current transformation and DWG scale.
 * Drawing, bounds and osnap points read from that prepared page. When the data names an owner
 * stamp, this stamp's placement is composed with the owner's transformation, and owner data that
 * has gone away hides both the family data and the transformation.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.CadPlatform;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Notification;

using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed class StampViewRepresentation : 
	SpaceFamilyViewRepresentationBase<IStamp>
{
	private readonly IDataCacheEntry<IStampData>                                _stampDataCache;
	private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
	private readonly StampPage                                             _page;

	internal StampViewRepresentation(
			IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IStampData> familyDataCache, 
			IDataCacheEntry<ISpaceDwgViewData> dwgViewData, IConcurrentStampPartsProvider stampPartsProvider,
			IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator) :
		base(eventPublisher, familyDataCache, dwgViewData)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
		Guard.ThrowIf.Argument.IsNull(familyDataCache);
		Guard.ThrowIf.Argument.IsNull(dwgViewData);
		Guard.ThrowIf.Argument.IsNull(stampPartsProvider);
		Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);

		_stampDataCache         = familyDataCache;
		_scalingMatrixCalculator = scalingMatrixCalculator;
		_page                   = new StampPage(stampPartsProvider);
	}

	/// <summary>
	/// Null when the slice or its owner entry is absent; a non-null entry makes the placement and
	/// visibility of this stamp depend on that owner.
	/// </summary>
	private IDataCacheEntry<IStamp>? OwnerStamp => 
		((IStampData?)DataCacheSlice)?.OwnerStamp;

	/// <summary>
	/// Reads the form through the slice's family cache. When the slice, the family cache or the
	/// data is missing, it returns false and the default form.
	/// </summary>
	public bool TryGetTitleBlockForm(out StampTitleBlockForm titleBlockForm)
	{
		IStamp? stampData = DataCacheSlice?.FamilyCache?.GetData();

		if (stampData == null)
		{
			titleBlockForm = default;

			return false;
		}

		titleBlockForm = stampData.TitleBlockForm;

		return true;
	}

	/// <summary>
	/// An owner entry whose data is gone hides this stamp by returning null. With no owner entry,
	/// or with live owner data, the base lookup applies.
	/// </summary>
	protected override IStamp? GetFamilyData()
	{
		IDataCacheEntry<IStamp>? ownerStamp = OwnerStamp;

		return ownerStamp != null && ownerStamp.GetData() == null ? 
			null : 
			base.GetFamilyData();
	}

	/// <summary>
	/// Fails whenever the base has no matrix. Without an owner it returns the base matrix
	/// unchanged, and with an owner it needs the owner's data to compose the two.
	/// </summary>
	protected override bool TryGetTransformation([MaybeNullWhen(false)] out TransformationMatrix transformation)
	{
		if (!base.TryGetTransformation(out Prisarix.Common.ValueObjects.Common.TransformationMatrix matrix))
		{
			transformation = null;

			return false;
		}

		IDataCacheEntry<IStamp>? ownerStamp = OwnerStamp;

		if (ownerStamp == null)
		{
			transformation = matrix;

			return true;
		}

		IStamp? stamp = ownerStamp.GetData();

		if (stamp == null)
		{
			transformation = null;

			return false;
		}

		TransformationMatrixStruct stampPlacement = stamp.Transformation;
		// The owner placement is the left factor, so the stamp moves with its owner: with pure
		// translations, an owner at (100,0) and a base offset of (10,5) give (110,5).
		TransformationMatrixStruct final = stampPlacement * matrix;
		transformation = final;

		return true;
	}

	/// <summary>
	/// When family data is unavailable the page is left untouched. Otherwise sheet sources and
	/// texts are passed as null whenever the stamp data or those entries are missing.
	/// </summary>
	protected override void InvalidateCadPartsInner(CadController cadController)
	{
		IStamp? stamp = DataCacheSlice?.FamilyCache?.GetData();

		if (stamp == null)
		{
			return;
		}

		IStampData? stampData = _stampDataCache.GetData();

		_page.InvalidateCadParts(
			cadController, Id.AsUntyped(), stamp.FrameFormat, ShownTables(stamp), stampData?.SheetSources?.GetData(), 
			stampData?.StampTexts.GetData());
	}

	/// <summary>
	/// Lays the page out from the parts prepared in InvalidateCadPartsInner, at the stamp's placement.
	/// </summary>
	protected override void InvalidateGraphicPartsInner(GraphicController graphicController, IStamp familyData) =>
		_page.InvalidateGraphicParts(graphicController, Transformation, DwgViewDataEntry.GetDwgScaleOrDefault());

	/// <summary>
	/// Always reports success and draws whatever the page holds from its last invalidation.
	/// </summary>
	protected override bool WorldDrawImpl(
		IGiWorldDraw worldDraw, EntityController entityController, EntityDrawContext drawContext, IStamp familyData)
	{
		Guard.ThrowIf.Argument.IsNull(worldDraw);

		_page.Draw(worldDraw, entityController.OpenCadObjectService);

		return true;
	}

	/// <summary>
	/// Reading of the stored state is delegated entirely to the page, as writing is in DwgOut.
	/// </summary>
	public override void DwgIn(IIdReader idReader)
	{
		Guard.ThrowIf.Argument.IsNull(idReader);
		_page.DwgIn(idReader);
	}

	public override void DwgOut(IIdWriter idWriter)
	{
		Guard.ThrowIf.Argument.IsNull(idWriter);
		_page.DwgOut(idWriter);
	}

	protected override BoundingBox3D GetBoundBoxImpl(IStamp familyData) => 
		_page.BoundBox;

	/// <summary>
	/// Offers exactly one translation grip, with index 0, at the translation of the current
	/// transformation.
	/// </summary>
	protected override bool TryGetGripsImpl(out ViewRepresentationGripPack grips)
	{
		grips = new ViewRepresentationGripPack(
			Prisarix.Collections.WriteProtected.Constant.List.ConstantList.Create(new InstanceGrip(Id.AsUntyped(), 0, Transformation.Translation, GripMode.Translation)));

		return true;
	}

	/// <summary>
	/// The snap points are the corners of the page's bounding box, whatever the osnap mode or pick
	/// point. An empty box yields no points.
	/// </summary>
	protected override Position3D[] SubGetOsnapPointsImpl(
		EntityController entityController, OsnapMode osnapMode, GsMarker gsSelectionMark, Position3D pickPoint, Position3D lastPoint, 
		TransformationMatrix viewXform, IStamp familyData)
	{
		BoundingBox3D boundBox = _page.BoundBox;

		return boundBox.IsNone() ?
			Array.Empty<Position3D>() :
			boundBox.GetCorners();
	}

	/// <summary>
	/// The order is fixed: the main table for the title block form comes first, then the inventory,
	/// approval and page numbering tables, each added by a builder extension from the stamp's
	/// matching setting.
	/// </summary>
	private static Prisarix.Collections.WriteProtected.Constant.List.ConstantList<StampTableKind> ShownTables(IStamp stamp)
	{
		Prisarix.Collections.WriteProtected.Constant.List.ConstantList<StampTableKind>.Builder builder =
			Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<StampTableKind>(0);

		// Throws for a title block form that has no table kind mapping.
		builder.Add(stamp.TitleBlockForm.ToStampTableKind());
		builder.AddInventoryTable(stamp.InventoryStamp);
		builder.AddApprovalTables(stamp.ApprovalStamp);
		builder.AddPageNumberingTable(stamp.PageNumberingStamp);

		return builder.MoveToConstant();
	}
}
