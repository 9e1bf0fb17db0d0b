/*
 * Members a view representation of a product instance or family offers. These cover identity,
 * layer and transformability, setup of draw replacements and detail level configuration. They also
 * include invalidation through graphic, CAD and layer controllers, DWG reading and writing of
 * named ids, and world and viewport drawing. The rest handle grips, osnap points, dynamic UCS
 * data, bounds, attributes and custom culling.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.CadViewEntities.Layers;

namespace Eldeza.CadViewEntities;

public interface IViewRepresentation
{
	ProductInstanceOrFamilyId Id { get; }
	IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }
	bool IsTransformable { get; }
	ObjectId LayerId { get; }
	bool HasGraphicDetailLevels { get; }
	
	/// <summary>
	/// Takes the world and viewport replacements together, matching the two drawing paths below.
	/// </summary>
	void SetUpDraw(
		IProductInstanceDrawReplacement<IGiWorldDraw> worldDrawReplacement,
		IProductInstanceDrawReplacement<IGiViewportDraw> viewportDrawReplacement);
	
	void ConfigureGraphicDetailLevels(GraphicDetailsInformationCollector collector);
	
	void InvalidateGraphicParts(GraphicController graphicController);
	void InvalidateCadParts(CadController cadController);
	
	void InvalidateLayers(LayersController layersController);
	
	/// <summary>
	/// DwgIn reads named ids through IIdReader and DwgOut writes them through IIdWriter.
	/// </summary>
	void DwgIn(IIdReader idReader);
	void DwgOut(IIdWriter idWriter);
	/// <summary>
	/// The world overloads return bool and the viewport ones void. All four share the controller,
	/// grip offsets provider and draw context.
	/// </summary>
	bool DrawViewRepresentation(
		IGiWorldDraw worldDraw,
		EntityController entityController,
		GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider,
		EntityDrawContext drawContext);
	void DrawViewRepresentation(
		IGiViewportDraw viewportDraw,
		EntityController entityController,
		GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider,
		EntityDrawContext drawContext);
	bool SubWorldDraw(
		IGiWorldDraw worldDraw,
		EntityController entityController,
		GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider,
		EntityDrawContext drawContext);
	void SubViewportDraw(
		IGiViewportDraw viewportDraw,
		EntityController entityController,
		GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider,
		EntityDrawContext drawContext);
	void PreErase(bool erasing);

	void SubTransformBy(TransformationMatrix viewXform);
	/// <summary>
	/// One offset is applied to the whole grip data array.
	/// </summary>
	void SubMoveGripPointsAt(ICustomGripData[] customGripDatas, SpaceVector offset);
	IEnumerable<ICustomGripData> SubGetCustomGripPoints(EntityController entityController, TransformationMatrix ownerTransformation);
	/// <summary>
	/// Takes the snap mode, selection marker, pick and last points, and a world-to-display
	/// transform by readonly reference.
	/// </summary>
	Position3D[] SubGetOsnapPoints(
		EntityController entityController,
		OsnapMode osnapMode,
		GsMarker gsSelectionMark,
		Position3D pickPoint,
		Position3D lastPoint,
		in TransformationMatrixStruct worldToDisplayTransformation);
	/// <summary>
	/// The out values give a plane, mesh vertices and indices, edge distance and object size; the
	/// plane may be null when this returns false.
	/// </summary>
	bool SubGetDynamicUCSPE(Plane3D viewPlane,
		[MaybeNullWhen(false)] out Plane3D plane,
		out Position3D[] vertices,
		out int[] indices,
		out Meter distToEdge,
		out Distance objWidth,
		out Distance objHeight);
	BoundingBox3D GetBoundBox();

	DrawableAttributes SubSetAttributes();

	bool ShouldCullByCustomFilter();
}
