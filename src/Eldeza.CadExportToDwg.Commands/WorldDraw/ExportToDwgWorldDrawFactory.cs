/*
 * Builds, for each export request, the world-draw object that renders entities into a destination
 * drawing database. The constructor checks its services and builds a mesh-to-block cache and a
 * parametric mesh provider that every later Create call on the instance shares. Create makes fresh
 * traits and cloning objects per call, then a base geometry over the shared model space; when the
 * view data asks for projection, that geometry is wrapped in the Z-axis projection geometry and
 * the world draw is wrapped once more with projection-aware draw and geometry objects. Without
 * projection the plain export world draw is returned.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Eldeza.CadExportToDwg.Commands.ViewExporter;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ParametricModeling.PersistentCaches;
using Eldeza.Projection;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	/// <summary>
	/// Lifetime is set by the container attribute; the cache and mesh provider built in the
	/// constructor last as long as this instance.
	/// </summary>
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	[SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
	internal sealed class ExportToDwgWorldDrawFactory : IExportToDwgWorldDrawFactory
	{
		private readonly IConcurrentBlockTableRecordsCloner _blockTableRecordsCloner;
		private readonly IConcurrentIsolatedProjectionBuilder _isolatedProjectionBuilder;
		private readonly IConcurrentExportProjectionProvider _exportProjectionProvider;
		private readonly IConcurrentParametricMeshesProvider _parametricMeshesProvider;
		private readonly IDataCacheEntry<ISpaceDwgViewData> _spaceDwgViewData;
		private readonly CadDatabaseCookie _destinationDatabase;
		private readonly IDbBlockTable _destinationBlockTable;
		private readonly IDbBlockTableRecord _destinationModelSpace;
		private readonly IConcurrentProjectionOfGraphicCreator _projectionOfGraphicCreator;
		/// <summary>
		/// One cache object is passed to every geometry that this factory instance creates.
		/// </summary>
		private readonly MeshToBlockTableRecordCache _meshToBlockTableRecordCache;
		private readonly ParametricMeshProvider _parametricMeshProvider;
		private readonly ILineTypeToObjectIdConverter _lineTypeToObjectIdConverter;

		public ExportToDwgWorldDrawFactory(IConcurrentBlockTableRecordsCloner blockTableRecordsCloner,
			IConcurrentProjectionOfGraphicCreator projectionOfGraphicCreator, ILineTypeToObjectIdConverter lineTypeToObjectIdConverter,
			IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData, CadDatabaseCookie destinationDatabase,
			IDbBlockTable destinationBlockTable, IDbBlockTableRecord destinationModelSpace,
			IConcurrentIsolatedProjectionBuilder isolatedProjectionBuilder,
			IConcurrentExportProjectionProvider exportProjectionProvider, IConcurrentParametricMeshesProvider parametricMeshesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(parametricMeshesProvider, nameof(parametricMeshesProvider));
			Guard.ThrowIf.Argument.IsNull(isolatedProjectionBuilder, nameof(isolatedProjectionBuilder));
			Guard.ThrowIf.Argument.IsNull(blockTableRecordsCloner, nameof(blockTableRecordsCloner));
			Guard.ThrowIf.Argument.IsNull(lineTypeToObjectIdConverter, nameof(lineTypeToObjectIdConverter));
			Guard.ThrowIf.Argument.IsNull(projectionOfGraphicCreator, nameof(projectionOfGraphicCreator));
			Guard.ThrowIf.Argument.IsNull(exportProjectionProvider, nameof(exportProjectionProvider));
			Guard.ThrowIf.Argument.IsNull(spaceDwgViewData, nameof(spaceDwgViewData));
			Guard.ThrowIf.Argument.IsNull(destinationDatabase, nameof(destinationDatabase));
			Guard.ThrowIf.Argument.IsNull(destinationBlockTable, nameof(destinationBlockTable));
			Guard.ThrowIf.Argument.IsNull(destinationModelSpace, nameof(destinationModelSpace));
			_blockTableRecordsCloner = blockTableRecordsCloner;
			_projectionOfGraphicCreator = projectionOfGraphicCreator;
			_exportProjectionProvider = exportProjectionProvider;
			_parametricMeshesProvider = parametricMeshesProvider;
			_spaceDwgViewData = spaceDwgViewData;
			_destinationDatabase = destinationDatabase;
			_destinationBlockTable = destinationBlockTable;
			_destinationModelSpace = destinationModelSpace;
			_isolatedProjectionBuilder = isolatedProjectionBuilder;
			_lineTypeToObjectIdConverter = lineTypeToObjectIdConverter;
			// The scale read here stays fixed inside the cache and the mesh provider for the
			// lifetime of this instance.
			var dwgScale = _spaceDwgViewData.GetDwgScaleOrDefault();
			_meshToBlockTableRecordCache = new MeshToBlockTableRecordCache(destinationBlockTable, dwgScale, 1024);
			_parametricMeshProvider = new ParametricMeshProvider(dwgScale);
		}

		public IGiWorldDraw Create(InstanceId topInstanceId, IExportToDwgReportCollector reportCollector)
		{
			Guard.ThrowIf.Argument.IsNull(reportCollector, nameof(reportCollector));

			// A new traits provider and cloning controller are built on every call, so they are
			// not shared between drawing runs.
			var exportTraitsProvider = new GiSubEntityTraitsForExport(_lineTypeToObjectIdConverter);
			var blockTableRecordCloneController = new CadObjectCloningController(_destinationDatabase, _blockTableRecordsCloner);

			// The scale is read again on each call, and this value goes to the geometry objects
			// built below.
			var dwgScale = _spaceDwgViewData.GetDwgScaleOrDefault();
			IExportToDwgGiWorldGeometry geometry = new ExportToDwgGiWorldGeometry(_meshToBlockTableRecordCache, _destinationBlockTable,
				_destinationModelSpace, dwgScale, exportTraitsProvider);
			// With projection on, the base geometry is wrapped so that circle and arc output goes
			// through the scaled polyline path first.
			if (_spaceDwgViewData.GetShowProjection())
				geometry = new ExportToDwgGiWorldGeometryWithZAxisProjection(geometry, _destinationModelSpace, dwgScale);

			// This world draw receives the possibly wrapped geometry, so it and the projection
			// objects below write through one geometry object.
			var giWorldDraw = new ExportToDwgGiWorldDraw(blockTableRecordCloneController, geometry, reportCollector, _parametricMeshProvider);
			// The same flag is checked a second time here; when it is off, no projection wrapper
			// is added and the caller gets the plain export draw.
			if (!_spaceDwgViewData.GetShowProjection())
				return giWorldDraw;

			// The projection geometry wraps that same geometry object again, built for the top
			// instance with the export draw kind and the minimum precision range.
			var giWorldGeometry = new GiWorldGeometryWithZAxisProjection(geometry, _spaceDwgViewData, _isolatedProjectionBuilder,
				_exportProjectionProvider, _parametricMeshesProvider, topInstanceId, EntityDrawKind.RealObjectForExport, PrecisionRange.MinRange);
			
			// The outer draw combines the plain export draw with the projection geometry and the
			// graphic projection creator.
			return new GiWorldDrawWithZAxisProjection(giWorldDraw, giWorldGeometry, _spaceDwgViewData, _projectionOfGraphicCreator);
		}
	}
}
