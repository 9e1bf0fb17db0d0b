/*
 * Builds this library's world and viewport draw wrappers around the interop draw objects of the
 * same names. Every variant takes a database provider and a space dwg view data entry. The
 * WithoutProjection pair needs nothing more. The other pair also takes a precision range, an
 * entity draw kind and a function that yields projection storage data for a draw kind.
 */
using System;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.MeshDecimation;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IConcurrentGiDrawForVisualisationCreator
{
	/// <summary>
	/// The parameter type is written in full because this namespace declares its own IGiWorldDraw,
	/// which the return type uses.
	/// </summary>
	IGiWorldDraw CreateWorldDrawWithoutProjection(
		Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw,
		IEntityDatabaseProvider databaseProvider,
		IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry);

	IGiViewportDraw CreateViewportDrawWithoutProjection(
		Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw,
		IEntityDatabaseProvider databaseProvider,
		IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry);

	/// <summary>
	/// Projection storage data arrives as a function of EntityDrawKind rather than as one fixed
	/// value.
	/// </summary>
	IGiWorldDraw CreateWorldDraw(
		Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw,
		IEntityDatabaseProvider databaseProvider,
		IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
		PrecisionRange precisionRange,
		EntityDrawKind entityDrawKind,
		Func<EntityDrawKind, ProjectionStorageData> projectionStorageDataProvider);

	IGiViewportDraw CreateViewportDraw(
		Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw,
		IEntityDatabaseProvider databaseProvider,
		IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
		PrecisionRange precisionRange,
		EntityDrawKind entityDrawKind,
		Func<EntityDrawKind, ProjectionStorageData> projectionStorageDataProvider);
}
