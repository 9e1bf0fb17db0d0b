/*
 * Declares the adapter that a custom CAD entity can delegate its overrides to, behind one shared
 * ViewRepresentation: invalidation, DWG filing, world and viewport drawing, transformation, grip
 * handling, object snap, dynamic UCS, geometry extents, pre-erase and drawable attributes.
 * Platform types come in and go out at this boundary. Grip editing passes CustomGripDataMediator
 * arrays, the type SubGetCustomGripPoints returns, into SubMoveGripPointsAt and
 * ConvertGripDataParams.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CadPlatform;
using Prisarix.Common.Extensions;
using Eldeza.CadPlatform.CadObjectInheritors;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Bridges platform types (CadPoint3D, CadMatrix3D, doubles) to the unit-typed IViewRepresentation.
/// </summary>
public interface IViewRepresentationMediator
{
    IViewRepresentation ViewRepresentation { get; }
    bool IsTransformable { get; }
    
    void InvalidateGraphicParts(Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController, IEntityDatabaseProvider databaseProvider, bool isRealObject);
    void InvalidateCadParts(CadEnvironment cadEnvironment, IEntityDatabaseProvider databaseProvider);

    void DwgIn(IIdReader idReader);
    void DwgOut(IIdWriter idWriter);
    /// <summary>
    /// Both draw methods take the same parameters apart from the draw context, but only the world
    /// pass reports a result.
    /// </summary>
    bool SubWorldDraw(IEntityDatabaseProvider databaseProvider, Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw worldDraw, Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController, CadGripOffsetsCollection cadCustomCadGripOffsets, EntityDrawKind entityDrawKind);
    void SubViewportDraw(IEntityDatabaseProvider databaseProvider, Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw viewportDraw, Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController, CadGripOffsetsCollection cadCustomCadGripOffsets, EntityDrawKind entityDrawKind);
    void SubTransformBy(CadMatrix3D viewXform);
    CustomGripDataMediator[] SubGetCustomGripPoints(Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController, IEntityDatabaseProvider databaseProvider);
    CadPoint3D[] SubGetOsnapPoints(
		Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
		ObjectId id,
		OsnapMode osnapMode,
		GsMarker gsSelectionMark,
		CadPoint3D pickPoint,
		CadPoint3D lastPoint,
        CadMatrix3D worldToDisplayTransformation);
	/// <summary>
	/// C# requires every out value to be assigned before a true return, and the plane may still
	/// come back null.
	/// </summary>
	bool SubGetDynamicUCSPE(CadPlane viewPlane,
										out CadPlane? plane,
										out CadPoint3D[] vertices,
										out int[] indices,
										out double distToEdge,
										out double objWidth,
										out double objHeight);
    (ICustomGripData[] CustomGripDatas, SpaceVector Offset) ConvertGripDataParams(
        CustomGripDataMediator[] gripAppData,
        CadVector3D offset);
	void SubMoveGripPointsAt(CustomGripDataMediator[] gripAppData, CadVector3D offset);
	/// <summary>
	/// A null result means no extents are returned.
	/// </summary>
	Prisarix.CadInterop.Objects.Primitives.DbExtents? SubGetGeometryExtents();
	void PreErase(bool erasing);
	DrawableAttributes SubSetAttributes();
}
