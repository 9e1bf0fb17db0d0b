/*
 * Exports one view's repository objects into a destination CAD database and, in one variant, also
 * copies the plain CAD entities of a source database. Both public entry points first set up the
 * destination database, then ExportRepositoryObjects opens the destination block table and model
 * space for write and builds per-call helpers in a child lifetime. It then creates a
 * representation for every drawable object and writes each one through its own world draw. The
 * primitives variant first reads line weight and color of the source's view entities, keyed by
 * persisted instance id, so matching representations carry those traits. After the repository
 * export it clones the remaining source model space entities into the destination model space. The
 * progress tracker is notified once per drawable object while representations are created, and
 * once more per representation while they are exported.
 */
using Eldeza.Container;
using Eldeza.CadLongOperationProgress;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewDocuments;
using Eldeza.Geometry;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Eldeza.CadViewEntities.Layers;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.CadExportToDwg.Commands.ViewRepresentationExporter;
using Eldeza.Notification;
using Eldeza.CadExportToDwg.Commands.WorldDraw;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.CadSimplifiedServicesForDrawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentViewToDwgExporter : IConcurrentViewToDwgExporter
    {
        /// <summary>
        /// Parent lifetime from which every export call creates a child; helpers made by the
        /// factories live in that child, which is disposed when ExportRepositoryObjects returns.
        /// </summary>
        private readonly ILifetime _lifetime;
        private readonly IConcurrentViewRepresentationExporterFactory _viewRepresentationExporterFactory;
        /// <summary>
        /// Builds the world draw factory from a lifetime plus a line type converter, the view data,
        /// the destination database and its block table and model space. Those objects are open for
        /// write only inside ExportRepositoryObjects, so the resulting factory is used only there.
        /// </summary>
        private readonly IFactory<ILineTypeToObjectIdConverter, IDataCacheEntry<ISpaceDwgViewData>, CadDatabaseCookie, IDbBlockTable, IDbBlockTableRecord, IExportToDwgWorldDrawFactory> _worldDrawFactoryCreator;
        private readonly IConcurrentRepresentationFactory _representationFactory;
        private readonly IConcurrentBlockTableRecordsCloner _blockTableRecordsCloner;
        private readonly IConcurrentExportingDatabasePropertiesSetter _databasePropertiesSetter;
        private readonly IConcurrentLayerNameProvider _layerNameProvider;
        private readonly IConcurrentRepresentationExportScopeFactory _representationExportScopeFactory;
        private readonly IConcurrentDwgExportViewRepresentationInvalidatorFactory _dwgExportViewRepresentationInvalidatorFactory;
        private readonly IConcurrentJointElementGripsProvider _jointElementGripsProvider;

        public ConcurrentViewToDwgExporter(ILifetime lifetime, IFactory<ILineTypeToObjectIdConverter, IDataCacheEntry<ISpaceDwgViewData>, CadDatabaseCookie, IDbBlockTable, IDbBlockTableRecord, IExportToDwgWorldDrawFactory> worldDrawFactoryCreator,
            IConcurrentRepresentationFactory representationFactory, IConcurrentViewRepresentationExporterFactory viewRepresentationExporterFactory, IConcurrentBlockTableRecordsCloner blockTableRecordsCloner,
            IConcurrentExportingDatabasePropertiesSetter databasePropertiesSetter, IConcurrentLayerNameProvider layerNameProvider, IConcurrentRepresentationExportScopeFactory representationExportScopeFactory, IConcurrentDwgExportViewRepresentationInvalidatorFactory dwgExportViewRepresentationInvalidatorFactory,
            IConcurrentJointElementGripsProvider jointElementGripsProvider)
        {
            // Every dependency is rejected if null, so a constructed exporter never holds a null
            // field.
            Guard.ThrowIf.Argument.IsNull(layerNameProvider, nameof(layerNameProvider));
            Guard.ThrowIf.Argument.IsNull(databasePropertiesSetter, nameof(databasePropertiesSetter));
            Guard.ThrowIf.Argument.IsNull(blockTableRecordsCloner, nameof(blockTableRecordsCloner));
            Guard.ThrowIf.Argument.IsNull(viewRepresentationExporterFactory, nameof(viewRepresentationExporterFactory));
            Guard.ThrowIf.Argument.IsNull(representationFactory, nameof(representationFactory));
            Guard.ThrowIf.Argument.IsNull(worldDrawFactoryCreator, nameof(worldDrawFactoryCreator));
            Guard.ThrowIf.Argument.IsNull(representationExportScopeFactory, nameof(representationExportScopeFactory));
            Guard.ThrowIf.Argument.IsNull(dwgExportViewRepresentationInvalidatorFactory, nameof(dwgExportViewRepresentationInvalidatorFactory));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(jointElementGripsProvider, nameof(jointElementGripsProvider));

            _lifetime = lifetime;

            _worldDrawFactoryCreator = worldDrawFactoryCreator;
            _representationFactory = representationFactory;
            _viewRepresentationExporterFactory = viewRepresentationExporterFactory;
            _blockTableRecordsCloner = blockTableRecordsCloner;
            _databasePropertiesSetter = databasePropertiesSetter;
            _layerNameProvider = layerNameProvider;
            _representationExportScopeFactory = representationExportScopeFactory;
            _dwgExportViewRepresentationInvalidatorFactory = dwgExportViewRepresentationInvalidatorFactory;
            _jointElementGripsProvider = jointElementGripsProvider;
        }

        /// <summary>
        /// Export with no source database: an empty traits map is passed, so every representation
        /// is written with SourceEntityTraits.DefaultTraits. The CAD environment must be
        /// initialized and the context valid, or the guards throw.
        /// </summary>
        public void ExportToDatabase(CadDatabaseCookie destinationDatabase, SingleViewExportData singleViewExportData, CadEnvironment cadEnvironment, ViewToDwgExportContext context)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(singleViewExportData, nameof(singleViewExportData));
            Guard.ThrowIf.Argument.IsNull(destinationDatabase, nameof(destinationDatabase));
            Guard.ThrowIf.Argument.IsStructNotInitialized(context.IsValid, nameof(context));

            // The destination is configured from the view data alone before any object is written,
            // so the line types read later in ExportRepositoryObjects come from the configured
            // database.
            _databasePropertiesSetter.SetUpDestinationDatabase(destinationDatabase, cadEnvironment.OpenCadObjectService, singleViewExportData.ViewData);
            ExportRepositoryObjects(destinationDatabase, singleViewExportData, cadEnvironment, ConstantDictionary<InstanceId, SourceEntityTraits>.Empty, context);
        }

        /// <summary>
        /// Order matters here: traits are read from the source first, then the destination is set
        /// up using the source, then repository objects are exported, and only then are source
        /// primitives cloned.
        /// </summary>
        public void ExportToDatabaseWithPrimitives(CadDatabaseCookie sourceDatabase, CadDatabaseCookie destinationDatabase, SingleViewExportData singleViewExportData,
             CadEnvironment cadEnvironment, ViewToDwgExportContext context)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(sourceDatabase, nameof(sourceDatabase));
            Guard.ThrowIf.Argument.IsNull(destinationDatabase, nameof(destinationDatabase));
            Guard.ThrowIf.Argument.IsNull(singleViewExportData, nameof(singleViewExportData));
            Guard.ThrowIf.Argument.IsStructNotInitialized(context.IsValid, nameof(context));

            var openCadObjectService = cadEnvironment.OpenCadObjectService;
            // Built before anything is written, so that each exported representation can take the
            // line weight and color of its matching view entity in the source.
            var instanceIdToSourceEntityTraitsMap = BuildInstanceIdToSourceEntityTraitsMap(sourceDatabase, openCadObjectService);

            _databasePropertiesSetter.SetUpDestinationDatabase(destinationDatabase, sourceDatabase, openCadObjectService, singleViewExportData.ViewData);
            ExportRepositoryObjects(destinationDatabase, singleViewExportData, cadEnvironment, instanceIdToSourceEntityTraitsMap, context);
            // Runs after ExportRepositoryObjects has returned, so the destination block table and
            // model space it opened for write are already closed when cloning writes into the
            // destination.
            ExportCadPrimitives(sourceDatabase, destinationDatabase, openCadObjectService, context.ReportCollector);
        }

        private void ExportRepositoryObjects(CadDatabaseCookie destinationDatabase, SingleViewExportData singleViewExportData,
            CadEnvironment cadEnvironment, ConstantDictionary<InstanceId, SourceEntityTraits> instanceIdToSourceEntityTraitsMap, ViewToDwgExportContext context)
        {
            var openCadObjectService = cadEnvironment.OpenCadObjectService;
            // Both write cookies stay open until this method exits, because the world draw factory
            // and the invalidator are given the open objects and use them during
            // ExportRepresentations; the using declarations close them in reverse order.
            using var blockTableWriteCookie = openCadObjectService.OpenBlockTableOrThrow(destinationDatabase, OpenMode.ForWrite);
            using var modelSpaceBlockTableRecordWriteCookie = openCadObjectService.OpenModelSpaceOrThrow(blockTableWriteCookie.Object, OpenMode.ForWrite);
            // Scopes every helper created below to this one export call.
            using var childLifetime = _lifetime.CreateLifetime();
            var predefinedDatabase = new PredefinedDatabaseProvider(destinationDatabase);

            var viewData = singleViewExportData.ViewData;
            var database = destinationDatabase;

            // Line type ids are read once, here, after SetUpDestinationDatabase has run, and
            // handed to the converter that the world draws use.
            var lineTypeToObjectIdConverter = new SnapshotLineTypeToObjectIdConverter(DatabaseLineTypeIds.Read(openCadObjectService, database));
            var exportToDwgWorldDrawFactory = _worldDrawFactoryCreator.Create(childLifetime, lineTypeToObjectIdConverter,
                singleViewExportData.ViewData, destinationDatabase, blockTableWriteCookie.Object, modelSpaceBlockTableRecordWriteCookie.Object);
            var viewRepresentationExporter = _viewRepresentationExporterFactory.Create(childLifetime, cadEnvironment);

            var invalidator = _dwgExportViewRepresentationInvalidatorFactory.Create(childLifetime, cadEnvironment, predefinedDatabase, viewData, modelSpaceBlockTableRecordWriteCookie.Object);
            // The layer provider answers from this view's export data: user-defined layer names
            // and the set of instances with graphic symbols.
            var representationCreationContext = new RepresentationCreationContext(
                new ExportToDwgProductInstanceLayerProvider(_layerNameProvider, singleViewExportData.UserDefinedLayers, singleViewExportData.ProductInstancesWithGraphicSymbols),
                context.ClipSourceBlockProvider, context.TableReferenceBlockPreparerFactory, context.DocumentationRegisterBlockPreparerFactory,
                NotWritingTableInStampLayoutWriter.Instance, _jointElementGripsProvider);
            // All representations are created and invalidated before any of them is exported.
            var representations = CreateRepresentations(singleViewExportData, representationCreationContext, invalidator, context);

            ExportRepresentations(representations, viewRepresentationExporter, instanceIdToSourceEntityTraitsMap, exportToDwgWorldDrawFactory, viewData, singleViewExportData, context);
        }

        private void ExportRepresentations(ConstantList<IViewRepresentation> representations, ViewRepresentationExporter.ViewRepresentationExporter exporter,
            ConstantDictionary<InstanceId, SourceEntityTraits> instanceIdToSourceEntityTraitsMap, IExportToDwgWorldDrawFactory exportToDwgWorldDrawFactory,
            IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData, SingleViewExportData singleViewExportData, ViewToDwgExportContext context)
        {
            // A single export scope spans the whole loop; it is created with the full list and
            // disposed after the last representation is written.
            using var transactionScope = _representationExportScopeFactory.CreateExportScope(spaceDwgViewData, representations);

            foreach(var representation in representations)
            {
                var instanceId = representation.Id.AsUntyped();
                // An instance missing from the name map is reported to the progress tracker with
                // an empty name.
                var productInstanceName = singleViewExportData.ProductInstanceNames.TryGetValue(new ProductInstanceId(instanceId), out var name)
                    ? name
                    : string.Empty;
                // Each representation gets its own world draw, keyed by its instance id and
                // sharing the context's report collector.
                var worldDraw = exportToDwgWorldDrawFactory.Create(instanceId, context.ReportCollector);
                // For example, when an instance id was read from a source view entity with its own
                // line weight and color, those values are used; in ExportToDatabase the map is
                // empty, so every instance falls back to DefaultTraits.
                var sourceEntityTraits = instanceIdToSourceEntityTraitsMap.TryGetValue(instanceId, out var traits) ? traits : SourceEntityTraits.DefaultTraits;
                exporter.Export(representation, worldDraw, sourceEntityTraits);
                context.ProgressTracker.OnItemProcessed(productInstanceName);
            }
        }
        private ConstantList<IViewRepresentation> CreateRepresentations(SingleViewExportData singleViewExportData,
            RepresentationCreationContext representationCreationContext, DwgExportViewRepresentationInvalidator invalidator,
            ViewToDwgExportContext context)
        {
            var drawableObjects = singleViewExportData.DrawableObjectsData;
            // Capacity equals the number of drawable objects; fewer items are added when the
            // factory declines some of them.
            var representationsBuilder = ConstantList.CreateBuilder<IViewRepresentation>(drawableObjects.Count);
            // The same variable is reused on every iteration; each successful call sets it to the
            // representation that is added.
            IViewRepresentation representation = null;
            foreach(var cacheEntry in drawableObjects)
            {
                var productInstanceName = singleViewExportData.ProductInstanceNames.TryGetValue(new ProductInstanceId(cacheEntry.Id), out var name)
                    ? name
                    : string.Empty;
                // A declined object still advances the progress tracker, so the tracker sees
                // exactly one call per drawable object here; the invalidator is not run for it.
                if(!_representationFactory.TryCreateViewRepresentation(singleViewExportData.ViewData, cacheEntry, representationCreationContext, out representation))
                {
                    context.ProgressTracker.OnItemProcessed(productInstanceName);
                    continue;
                }
                // Invalidation runs on the representation before it joins the list that
                // ExportRepresentations later writes.
                invalidator.InvalidateRepresentationParts(representation);
                representationsBuilder.Add(representation);
                context.ProgressTracker.OnItemProcessed(productInstanceName);
            }

            // The builder is turned into the constant list returned to ExportRepositoryObjects and
            // is not touched again.
            return representationsBuilder.MoveToConstant();
        }

        private void ExportCadPrimitives(CadDatabaseCookie sourceDatabase, CadDatabaseCookie destinationDatabase, OpenCadObjectService openCadObjectService, IExportToDwgReportCollector reportCollector)
        {
            // Collecting the ids also clones the block definitions of any kept block references
            // into the destination.
            var primitivesInModelSpaceToClone = GetPrimitivesInModelSpaceToClone(sourceDatabase, destinationDatabase, openCadObjectService, reportCollector);
            var destinationModelSpaceId = openCadObjectService.GetSpaceRecordId(destinationDatabase);
            // Clones every collected source entity into the destination model space in one call.
            sourceDatabase.WblockCloneObjects(primitivesInModelSpaceToClone, destinationModelSpaceId, destinationDatabase, DuplicateRecordCloning.Ignore, true, false);
        }

        private List<ObjectId> GetPrimitivesInModelSpaceToClone(CadDatabaseCookie sourceDatabase, CadDatabaseCookie destinationDatabase, OpenCadObjectService openCadObjectService, IExportToDwgReportCollector reportCollector)
        {
            // One controller per call, bound to the destination database, clones block definitions
            // by name as block references are found.
            var blockTableRecordsCloningController = new CadObjectCloningController(destinationDatabase, _blockTableRecordsCloner);
            using var sourceBlockTableCookie = openCadObjectService.OpenBlockTableOrThrow(sourceDatabase);
            using var sourceModelSpaceCookie = openCadObjectService.OpenModelSpaceOrThrow(sourceBlockTableCookie.Object);

            var result = new List<ObjectId>();
            var sourceModelSpaceIterator = sourceModelSpaceCookie.Object.NewIterator();
            foreach(var primitiveId in sourceModelSpaceIterator)
            {
                // Entities that cannot be opened as database entities are skipped without a
                // report.
                if(!openCadObjectService.TryOpen<ICadDbEntity>(primitiveId, OpenMode.ForRead, out var primitive))
                    continue;

                // The cookie is declared inside the loop body, so it is disposed at the end of
                // each iteration, including the ones that continue.
                using var primitiveCookie = primitive.ToCookie();
                // View entities are not cloned; their content is exported as repository
                // representations, and their traits were read into the traits map.
                if(primitive is SpaceRigidViewEntity)
                    continue;

                // Each proxy entity is reported once and left out.
                if(primitive.IsAProxy())
                {
                    reportCollector.ProxyEntityWasMet();
                    continue;
                }

                if(primitive is IDbBlockReference blockReference)
                {
                    var blockTableRecordId = blockReference.BlockTableRecord;
                    // A block reference is kept only if its block definition could be cloned by
                    // name; a failure is reported only when that definition contained proxy
                    // entities, otherwise the reference is dropped silently.
                    if(!blockTableRecordsCloningController.TryCloneBlockTableRecordWithSameName(blockTableRecordId, openCadObjectService, out _, out var blockTableRecordWasMeetProxyEntities))
                    {
                        if(blockTableRecordWasMeetProxyEntities)
                            reportCollector.ProxyEntityWasMet();
                        continue;
                    }
                }
                result.Add(primitiveId);
            }

            return result;
        }

        private ConstantDictionary<InstanceId, SourceEntityTraits> BuildInstanceIdToSourceEntityTraitsMap(CadDatabaseCookie sourceDatabase, OpenCadObjectService openCadObjectService)
        {
            // Indexer assignment below means that when two view entities share a persisted id, the
            // later one in model space order overwrites the earlier one's traits.
            var result = ConstantDictionary.CreateBuilder<InstanceId, SourceEntityTraits>();

            using var sourceBlockTableCookie = openCadObjectService.OpenBlockTableOrThrow(sourceDatabase);
            using var sourceModelSpaceCookie = openCadObjectService.OpenModelSpaceOrThrow(sourceBlockTableCookie.Object);
            var sourceModelSpaceIterator = sourceModelSpaceCookie.Object.NewIterator();
            foreach(var primitiveId in sourceModelSpaceIterator)
            {
                // Only entities that open as SpaceRigidViewEntity contribute; every other entity
                // is skipped.
                if(!openCadObjectService.TryOpen<SpaceRigidViewEntity>(primitiveId, OpenMode.ForRead, out var spaceRigidViewEntity))
                    continue;
                using var spaceRigidViewEntityCookie = spaceRigidViewEntity.ToCookie();

                var persistInstanceId = spaceRigidViewEntity.PersistInstanceId;
                // Entities with an empty persisted id are never added, so their representations
                // fall back to DefaultTraits.
                if(persistInstanceId.IsEmpty())
                    continue;

                var sourceEntityTrait = new SourceEntityTraits(spaceRigidViewEntity.LineWeight(), spaceRigidViewEntity.Color());

                result[persistInstanceId] = sourceEntityTrait;
            }

            return result.MoveToConstant();
        }
    }
}
