/*
 * Connects a CAD host's custom-entity callbacks to one IViewRepresentation. Every public method
 * enters a NonPumpingScope for its whole body, converts host values from drawing units into
 * application units, passes them through a ProjectionTransformationService to apply or remove the
 * camera rotation, delegates to the representation, and converts the results back. Points and
 * vectors use the factor 1/dwgScale on the way in and dwgScale on the way out. The representation,
 * its per-id graphic state controller and the projection service are fixed at construction and
 * shared by all calls. InvalidateGraphicParts regenerates the graphics, installs the draw
 * replacements and then configures detail levels. Draw calls choose a precision from the draw kind
 * and hand creators a delegate that waits for the plot projection when exporting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadCommands;
using Eldeza.CadContextMenu;
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadViewEntities.DebugDrawing;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.CadViewEntities.MeshDetailLevelsStoring;
using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.LayersSettings.DataModel;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Eldeza.Utils;
using CadObjectInheritors = Eldeza.CadPlatform.CadObjectInheritors;
using PositiveScalar = Prisarix.Common.InternationalSystemOfUnits.PositiveScalar;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CadViewEntities
{
    public sealed partial class ViewRepresentationMediator : IViewRepresentationMediator
    {
        private readonly IConcurrentLayerNameProvider _layerNameProvider;
        private readonly IConcurrentTextStyleToObjectIdConverter _textStyleToObjectIdConverter;
        private readonly IConcurrentDrawingProjectionProvider _drawingProjectionProvider;
        /// <summary>
        /// Creates world-draw replacements; InvalidateGraphicParts builds a new one on each call
        /// inside a scoped lifetime.
        /// </summary>
        private readonly IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>> _worldDrawReplacementFactory;
        private readonly IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>> _viewportDrawReplacementFactory;
        /// <summary>
        /// Built once from the representation's DwgViewDataEntry; every camera rotation and
        /// projection mapping between host space and representation space goes through this
        /// instance.
        /// </summary>
        private readonly ProjectionTransformationService _projectionTransformationService;
        private readonly IConcurrentGiDrawForVisualisationCreator _giDrawForVisualisationCreator;
        private readonly ILifetime _lifetime;
        private readonly ISceneGraphicsController _sceneGraphicsController;
        /// <summary>
        /// Belongs to this representation's id; supplies the visualisation precision and is reset
        /// or configured by ConfigureGraphicDetailLevels.
        /// </summary>
        private readonly IConcurrentObjectGraphicStateController _objectGraphicStateController;
        private readonly IConcurrentInstanceDetailLevelsStorage _instanceDetailLevelsStorage;
        private readonly IConcurrentSpaceRigidViewEntity2DViewOsnapManager _entity2DViewOsnapManager;
        private readonly IConcurrentPlotProjectionAwaiter _plotProjectionAwaiter;
        private readonly IConcurrentDebugDrawingService _debugDrawingService;
        private readonly IConcurrentLayerDataForDrawingReadOnlyCache _layerDataForDrawingCache;
        /// <summary>
        /// Holds one delegate instance bound to GetProjectionStorageDataAndWaitIfNeeded, so every
        /// draw call passes the same delegate instead of converting the method group again.
        /// </summary>
        private readonly Func<EntityDrawKind, ProjectionStorageData> _projectionStorageDataProvider;

        /// <summary>
        /// Every one of the fourteen arguments is null-checked before anything is stored. The
        /// representation must already expose an Id and a DwgViewDataEntry, because the state
        /// controller and the projection service are derived from them here.
        /// </summary>
        public ViewRepresentationMediator(
            IViewRepresentation representation,
            IConcurrentLayerNameProvider layerNameProvider,
            IConcurrentTextStyleToObjectIdConverter textStyleToObjectIdConverter,
            IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>> giWorldDrawReplacementFactory,
            IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>> viewportDrawReplacementFactory,
            ILifetime lifetime,
            ISceneGraphicsController sceneGraphicsController,
            IConcurrentInstanceDetailLevelsStorage instanceDetailLevelsStorage,
            IConcurrentSpaceRigidViewEntity2DViewOsnapManager entity2DViewOsnapManager,
            IConcurrentDrawingProjectionProvider drawingProjectionProvider,
            IConcurrentPlotProjectionAwaiter plotProjectionAwaiter,
            IConcurrentDebugDrawingService debugDrawingService,
            IConcurrentLayerDataForDrawingReadOnlyCache layerDataForDrawingCache,
            IConcurrentGiDrawForVisualisationCreator giDrawForVisualisationCreator)
        {
            Guard.ThrowIf.Argument.IsNull(giDrawForVisualisationCreator);
            Guard.ThrowIf.Argument.IsNull(layerDataForDrawingCache);
            Guard.ThrowIf.Argument.IsNull(layerNameProvider);
            Guard.ThrowIf.Argument.IsNull(entity2DViewOsnapManager);
            Guard.ThrowIf.Argument.IsNull(instanceDetailLevelsStorage);
            Guard.ThrowIf.Argument.IsNull(sceneGraphicsController);
            Guard.ThrowIf.Argument.IsNull(representation);
            Guard.ThrowIf.Argument.IsNull(textStyleToObjectIdConverter);
            Guard.ThrowIf.Argument.IsNull(giWorldDrawReplacementFactory);
            Guard.ThrowIf.Argument.IsNull(viewportDrawReplacementFactory);
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(drawingProjectionProvider);
            Guard.ThrowIf.Argument.IsNull(plotProjectionAwaiter);
            Guard.ThrowIf.Argument.IsNull(debugDrawingService);

            _layerNameProvider = layerNameProvider;
            _textStyleToObjectIdConverter = textStyleToObjectIdConverter;
            _lifetime = lifetime;
            _sceneGraphicsController = sceneGraphicsController;
            _instanceDetailLevelsStorage = instanceDetailLevelsStorage;
            _entity2DViewOsnapManager = entity2DViewOsnapManager;
            _drawingProjectionProvider = drawingProjectionProvider;
            _plotProjectionAwaiter = plotProjectionAwaiter;

            _worldDrawReplacementFactory = giWorldDrawReplacementFactory;
            _viewportDrawReplacementFactory = viewportDrawReplacementFactory;

            // The controller is keyed by the untyped representation id, so mediators built for the
            // same id receive whatever the scene controller returns for that key.
            _objectGraphicStateController = sceneGraphicsController
                .ProvideObjectGraphicStateController(representation.Id.AsUntyped());

            ViewRepresentation = representation;

            _projectionTransformationService = new ProjectionTransformationService(representation.DwgViewDataEntry);
            _debugDrawingService = debugDrawingService;
            _layerDataForDrawingCache = layerDataForDrawingCache;
            _giDrawForVisualisationCreator = giDrawForVisualisationCreator;

            _projectionStorageDataProvider = GetProjectionStorageDataAndWaitIfNeeded;
        }

        public IViewRepresentation ViewRepresentation { get; }
        public bool IsTransformable => ViewRepresentation.IsTransformable;

        /// <summary>
        /// Read again on every access; it decides whether grips and osnap points pass through the
        /// projection transformation.
        /// </summary>
        private bool ShowProjection => ViewRepresentation.GetShowProjection();

        /// <summary>
        /// Rebuilds the CAD-side parts, then the layers. Layer data is looked up by this view's id,
        /// and when the cache has no entry LayersDataForRepresentationsDrawing.Empty is used, so
        /// InvalidateLayers always receives a controller.
        /// </summary>
        public void InvalidateCadParts(
            CadEnvironment cadEnvironment,
            CadObjectInheritors.IEntityDatabaseProvider databaseProvider)
        {
            // CadEnvironment is a struct, so the check uses its IsInitialized flag instead of a
            // null check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
            Guard.ThrowIf.Argument.IsNull(databaseProvider);

            using var @lock = NonPumpingScope.Enter();

            var controller = new CadController(cadEnvironment, databaseProvider);
            ViewRepresentation.InvalidateCadParts(controller);

            // The same ViewId key, built from DwgViewDataEntry.Id, is used for the plot projection
            // wait in GetProjectionProviderAndWaitIfNeeded.
            var viewId = new ViewId(ViewRepresentation.DwgViewDataEntry.Id);
            var layersData = _layerDataForDrawingCache.TryGetLayersDataForView(viewId, out var viewLayer)
                ? viewLayer
                : LayersDataForRepresentationsDrawing.Empty;

            var layersControllers = new LayersController(_layerNameProvider, layersData);

            ViewRepresentation.InvalidateLayers(layersControllers);
        }

        /// <summary>
        /// The order matters: the representation first regenerates its graphic parts, then receives
        /// its draw replacements, and only then are detail levels configured from the regenerated
        /// state.
        /// </summary>
        public void InvalidateGraphicParts(
            Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
            CadObjectInheritors.IEntityDatabaseProvider databaseProvider,
            bool isRealObject)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProvider);

            using var @lock = NonPumpingScope.Enter();

            var dwgViewEntry = ViewRepresentation.DwgViewDataEntry;

            // Disposed when the method returns; both draw replacements passed to SetUpDraw are
            // created within this lifetime.
            using var scopedLifetime = _lifetime.CreateLifetime();

            // Wraps the host's MText creator with a text-style converter bound to this entity's
            // database and to the view entry.
            var temporalMTextCreator = new TemporaryMTextCreator(graphicController.MTextCreator,
                new TextStyleToObjectIdConverter(databaseProvider, _textStyleToObjectIdConverter), dwgViewEntry);

            // The detail levels provider reads the instance detail-levels storage under this
            // representation's id.
            var controller = new GraphicController(graphicController, temporalMTextCreator, dwgViewEntry,
                new DetailLevelsProvider(_instanceDetailLevelsStorage, ViewRepresentation.Id.AsUntyped()));

            ViewRepresentation.InvalidateGraphicParts(controller);
            ViewRepresentation.SetUpDraw(_worldDrawReplacementFactory.Create(scopedLifetime),
                _viewportDrawReplacementFactory.Create(scopedLifetime));

            ConfigureGraphicDetailLevels(isRealObject);
        }

        /// <summary>
        /// Three outcomes: a non-real object leaves the state controller untouched; a real object
        /// without detail levels resets it; otherwise the representation fills the thresholds and
        /// associated-object collectors and the controller is configured from them.
        /// </summary>
        private void ConfigureGraphicDetailLevels(bool isRealObject)
        {
            if (!isRealObject)
            {
                return;
            }

            if (!ViewRepresentation.HasGraphicDetailLevels)
            {
                _objectGraphicStateController.Reset();
                return;
            }

            var graphicThresholdsCollector = new GraphicThresholdsCollector();
            // A set, so an instance reported by several thresholds is recorded once.
            var graphicThresholdsAssociatedObjectsCollector = new HashSet<InstanceId>();
            var graphicDetailsInformationCollector = new GraphicDetailsInformationCollector(
                _sceneGraphicsController.SceneObjectsController,
                graphicThresholdsCollector,
                graphicThresholdsAssociatedObjectsCollector);

            ViewRepresentation.ConfigureGraphicDetailLevels(graphicDetailsInformationCollector);

            _objectGraphicStateController.Configure(graphicThresholdsCollector,
                graphicThresholdsAssociatedObjectsCollector);
        }

        /// <summary>
        /// Plain pass-through to the representation, done inside the non-pumping scope.
        /// </summary>
        public void DwgIn(IIdReader idReader)
        {
            Guard.ThrowIf.Argument.IsNull(idReader);

            using var @lock = NonPumpingScope.Enter();

            ViewRepresentation.DwgIn(idReader);
        }

        public void DwgOut(IIdWriter idWriter)
        {
            Guard.ThrowIf.Argument.IsNull(idWriter);

            using var @lock = NonPumpingScope.Enter();

            ViewRepresentation.DwgOut(idWriter);
        }

        /// <summary>
        /// Returns the representation's result AND-ed with "no debug drawing requested". While
        /// debug drawing is requested the method reports false whatever was drawn, and
        /// SubViewportDraw then wraps the viewport draw for debugging.
        /// </summary>
        public bool SubWorldDraw(
            CadObjectInheritors.IEntityDatabaseProvider databaseProvider,
            Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw,
            Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
            CadGripOffsetsCollection cadCustomCadGripOffsets,
            EntityDrawKind entityDrawKind)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProvider);
            Guard.ThrowIf.Argument.IsNull(giWorldDraw);

            using var @lock = NonPumpingScope.Enter();

            // World draw has no viewport to measure pixel density, so non-real objects get
            // PrecisionRange.MaxRange; real objects ignore this value in GetEntityDrawContext.
            var drawContext = GetEntityDrawContext(entityDrawKind, PrecisionRange.MaxRange);

            var witDraw = _giDrawForVisualisationCreator.CreateWorldDraw(
                giWorldDraw, databaseProvider, ViewRepresentation.DwgViewDataEntry, drawContext.Precision,
                drawContext.EntityDrawKind, _projectionStorageDataProvider);

            // Offsets are converted into the representation's frame, and projection wrappers are
            // removed from the grips; see ToGripOffsets.
            var gripOffsetsCollection = ToGripOffsets(cadCustomCadGripOffsets);
            var gripOffsetsProvider = new GripOffsetsProvider<ICustomGripData>(gripOffsetsCollection);

            var entityController = new EntityController(graphicController);

            return ViewRepresentation.SubWorldDraw(witDraw, entityController, gripOffsetsProvider,
                drawContext) && !_debugDrawingService.DebugDrawingRequested;
        }

        public void SubViewportDraw(
            CadObjectInheritors.IEntityDatabaseProvider databaseProvider,
            Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw,
            Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
            CadGripOffsetsCollection cadCustomCadGripOffsets,
            EntityDrawKind entityDrawKind)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProvider);
            Guard.ThrowIf.Argument.IsNull(giViewportDraw);

            using var @lock = NonPumpingScope.Enter();
            
            // Precision for non-real objects comes from the pixel density at this viewport's
            // camera target.
            var viewportDrawContext = GetEntityDrawContext(entityDrawKind, GetPrecisionRange(giViewportDraw));

            var viewportDraw = _giDrawForVisualisationCreator.CreateViewportDraw(
                giViewportDraw, databaseProvider, ViewRepresentation.DwgViewDataEntry, viewportDrawContext.Precision,
                viewportDrawContext.EntityDrawKind, _projectionStorageDataProvider);

            // When debug drawing is requested, the representation draws into a debug wrapper
            // around the normal viewport draw.
            if (_debugDrawingService.DebugDrawingRequested)
            {
                viewportDraw =
                    _debugDrawingService.GetDebugDrawingViewportDraw(viewportDraw, ViewRepresentation);
            }

            var gripOffsetsCollection = ToGripOffsets(cadCustomCadGripOffsets);
            var gripOffsetsProvider = new GripOffsetsProvider<ICustomGripData>(gripOffsetsCollection);

            var entityController = new EntityController(graphicController);

            ViewRepresentation.SubViewportDraw(viewportDraw, entityController, gripOffsetsProvider,
                viewportDrawContext);
        }

        /// <summary>
        /// The host matrix is scaled into application units and re-expressed in the initial
        /// coordinate system before it reaches the representation.
        /// </summary>
        public void SubTransformBy(Prisarix.CadInterop.Objects.Primitives.CadMatrix3D viewXform)
        {
            using var @lock = NonPumpingScope.Enter();

            var transformation = Transform(viewXform);

            ViewRepresentation.SubTransformBy(transformation);
        }

        /// <summary>
        /// Grip data is requested with the identity matrix. Each grip is wrapped in a transformable
        /// provider, and the projection transformation is attached when ShowProjection is set.
        /// Grips are then keyed by their resulting host point, and TryAdd keeps only the first grip
        /// per point: two grips that both land on (0,0,0) yield a single mediator.
        /// </summary>
        public CustomGripDataMediator[] SubGetCustomGripPoints(
            Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
            CadObjectInheritors.IEntityDatabaseProvider databaseProvider)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProvider);

            using var @lock = NonPumpingScope.Enter();

            var entityController = new EntityController(graphicController);
            var customGripData = ViewRepresentation.SubGetCustomGripPoints(entityController, TransformationMatrix.Identity);

            var customGripDataMediators =
                new Dictionary<Prisarix.CadInterop.Objects.Primitives.CadPoint3D, CustomGripDataMediator>();

            foreach (var data in customGripData)
            {
                // Typed as the interface so the wrapper returned by SetTransformation can replace
                // it; ToGripOffsets and UnapplyTransformation later cast back to this interface to
                // drop the transformation.
                ITransformableCustomGripDataProvider newData = new TransformableCustomGripDataProvider(data);
                if (ShowProjection)
                {
                    newData = newData.SetTransformation(_projectionTransformationService);
                }

                var mediator =
                    new CustomGripDataMediator(newData, databaseProvider, _giDrawForVisualisationCreator,
                        ViewRepresentation.DwgViewDataEntry);

                customGripDataMediators.TryAdd(mediator.GripPoint, mediator);
            }

            return customGripDataMediators.Values.ToArray();
        }

        /// <summary>
        /// Converts the host's pick point, last point and world-to-display matrix into application
        /// units, undoes the camera rotation, asks the representation for osnap points, keeps the
        /// single closest one, maps it back through the projection and returns it in drawing units.
        /// For example, with dwgScale 1000 the input factor is 0.001 and the returned point is
        /// scaled by 1000.
        /// </summary>
        public Prisarix.CadInterop.Objects.Primitives.CadPoint3D[] SubGetOsnapPoints(
            Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
            Prisarix.CadInterop.Objects.Primitives.ObjectId id,
            Prisarix.CadInterop.Objects.Primitives.OsnapMode osnapMode,
            Prisarix.CadInterop.Objects.Primitives.GsMarker gsSelectionMark,
            Prisarix.CadInterop.Objects.Primitives.CadPoint3D pickPoint,
            Prisarix.CadInterop.Objects.Primitives.CadPoint3D lastPoint,
            Prisarix.CadInterop.Objects.Primitives.CadMatrix3D worldToDisplayTransformation)
        {
            using var @lock = NonPumpingScope.Enter();

            var dwgScale = GetDwgScale();
            var cadMeterInAppUnit = 1 / (double)dwgScale;
            var transformationMatrix = worldToDisplayTransformation.ToMatrix(cadMeterInAppUnit);

            var correctedPickPoint = pickPoint.ToPoint(cadMeterInAppUnit);
            var correctedLastPoint = lastPoint.ToPoint(cadMeterInAppUnit);

            if (ShowProjection)
            {
                // Оно должно быть без ротации, так как мы не хотим применять вращение камеры
                // (это значит, что когда мы смотрим спереди, все должно быть так же, как и в проекте).
                // Тогда любое смещение точек проецируется в землю, и нам нужно найти ближайшие точки между точками и pickPoint (без учета z)
                transformationMatrix = transformationMatrix.WithoutRotation();
            }

            // Applied whether or not the rotation was stripped above, so the matrix always carries
            // the projection's camera rotation.
            transformationMatrix =
                _projectionTransformationService.RotateWorldUsingCameraTransformation(in transformationMatrix);

            // The pick and last points are rotated back by the inverse camera rotation so they
            // share a frame with the representation's geometry.
            correctedPickPoint = _projectionTransformationService.InverseCameraRotation(in correctedPickPoint);
            correctedLastPoint = _projectionTransformationService.InverseCameraRotation(in correctedLastPoint);

            var entityController = new EntityController(graphicController);

            var osnapPoints = ViewRepresentation.SubGetOsnapPoints(entityController, osnapMode, gsSelectionMark,
                correctedPickPoint, correctedLastPoint, transformationMatrix);

            // No candidates means an empty array; nothing is recorded with the 2D osnap manager.
            if (osnapPoints.Length == 0)
                return Array.Empty<Prisarix.CadInterop.Objects.Primitives.CadPoint3D>();

            // Only the candidate nearest to the corrected pick point, judged with the
            // transformation matrix, is kept.
            var closestPoint =
                CalculateClosestOsnapPoint(in correctedPickPoint, transformationMatrix, osnapPoints);

            var transformedPoint = _projectionTransformationService.Transform(in closestPoint);

            if (ShowProjection)
            {
                // Stores both the untransformed and the projected point under the entity id and
                // osnap mode.
                _entity2DViewOsnapManager.AddOsnapPoint(id, osnapMode, in closestPoint, in transformedPoint);
            }

            return new[] { transformedPoint.ToCadPoint(dwgScale) };
        }

        /// <summary>
        /// Keeps X and Y and sets Z to zero meters: (1, 2, 3) becomes (1, 2, 0).
        /// </summary>
        private static Position3D GetXOYProjection(Position3D position)
        {
            return new Position3D(position.X, position.Y, Prisarix.Common.InternationalSystemOfUnits.Meter.Zero);
        }

        /// <summary>
        /// The view plane enters scaled by 1/dwgScale, and every output is scaled by dwgScale. For
        /// example, a distance to the edge of 0.25 m with dwgScale 1000 is reported as 250.
        /// </summary>
        public bool SubGetDynamicUCSPE(Prisarix.CadInterop.Objects.Primitives.CadPlane viewPlane,
            out Prisarix.CadInterop.Objects.Primitives.CadPlane? plane,
            out Prisarix.CadInterop.Objects.Primitives.CadPoint3D[] vertices, out int[] indices, out double distToEdge,
            out double objWidth, out double objHeight)
        {
            using var @lock = NonPumpingScope.Enter();

            var dwgScale = GetDwgScale();

            Position3D[] destVertices;

            var res = ViewRepresentation.SubGetDynamicUCSPE(viewPlane.ToPlane(1 / (double)dwgScale),
                out var planeTemp, out destVertices, out indices, out var distToEdgeTemp,
                out var objWidthTemp, out var objHeightTemp);

            // Without a plane from the representation (false), the host gets null.
            plane = res ? planeTemp.ToCadPlane((double)dwgScale) : null;
            // Vertices are converted on both the true and the false path; the indices pass through
            // unchanged.
            vertices = destVertices.ToCadPoints((double)dwgScale);
            distToEdge = ValueObjectsAccess.Meter.ValueInMeter(distToEdgeTemp) * (double)dwgScale;
            objWidth = ValueObjectsAccess.Meter.ValueInMeter(objWidthTemp.Meter) * (double)dwgScale;
            objHeight = ValueObjectsAccess.Meter.ValueInMeter(objHeightTemp.Meter) * (double)dwgScale;

            return res;
        }

        /// <summary>
        /// The mediators and the host offset are converted together into the representation's grip
        /// data and a space offset before the move is delegated.
        /// </summary>
        public void SubMoveGripPointsAt(CustomGripDataMediator[] gripAppData,
            Prisarix.CadInterop.Objects.Primitives.CadVector3D offset)
        {
            Guard.ThrowIf.Argument.IsNull(gripAppData);

            using var @lock = NonPumpingScope.Enter();

            var (gripData, spaceOffset) = ConvertGripDataParams(gripAppData, offset);

            ViewRepresentation.SubMoveGripPointsAt(gripData, spaceOffset);
        }

        /// <summary>
        /// Adds the offset to the grip point in host units and then converts the sum with factor
        /// 1/dwgScale. A grip at (10, 0, 0) moved by (2, 3, 0) gives (12, 3, 0), which at dwgScale
        /// 1000 is converted with factor 0.001.
        /// </summary>
        private static Position3D GetDestinationPoint(CustomGripDataMediator gripAppData,
            Prisarix.CadInterop.Objects.Primitives.CadVector3D offset, PositiveScalar dwgScale)
        {
            var gripPoint = gripAppData.GripPoint;
            var destX = gripPoint.X + offset.X;
            var destY = gripPoint.Y + offset.Y;
            var destZ = gripPoint.Z + offset.Z;

            return new Prisarix.CadInterop.Objects.Primitives.CadPoint3D(destX, destY, destZ)
                .ToPoint(1 / (double)dwgScale);
        }

        /// <summary>
        /// An empty bounding box yields null instead of extents; any other box is scaled by
        /// dwgScale into host extents.
        /// </summary>
        public Prisarix.CadInterop.Objects.Primitives.DbExtents SubGetGeometryExtents()
        {
            using var @lock = NonPumpingScope.Enter();

            var viewBoundBox = ViewRepresentation.GetBoundBox();
            var dwgScale = GetDwgScale();

            return viewBoundBox.IsNone() ? null : viewBoundBox.ToDbExtents((double)dwgScale);
        }

        /// <summary>
        /// Pass-through to the representation inside the non-pumping scope.
        /// </summary>
        public void PreErase(bool erasing)
        {
            using var @lock = NonPumpingScope.Enter();

            ViewRepresentation.PreErase(erasing);
        }

        /// <summary>
        /// Scales the host matrix by 1/dwgScale, then expresses it in the initial coordinate system
        /// through the projection service so that the projection rotation is not applied to the
        /// model.
        /// </summary>
        private TransformationMatrix Transform(Prisarix.CadInterop.Objects.Primitives.CadMatrix3D cadMatrix)
        {
            var dwgScale = GetDwgScale();
            var matrix = cadMatrix.ToMatrix(1 / (double)dwgScale);
            matrix = _projectionTransformationService.TransformationInInitialCoordinateSystem(in matrix);

            return matrix;
        }

        public Prisarix.CadInterop.Objects.CustomObjects.DrawableAttributes SubSetAttributes()
        {
            using var @lock = NonPumpingScope.Enter();

            return ViewRepresentation.SubSetAttributes();
        }

        /// <summary>
        /// Measures pixels per unit square at the viewport's camera target and maps that density to
        /// a precision range.
        /// </summary>
        private static PrecisionRange GetPrecisionRange(
            Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw)
        {
            var pixelsInUnitSquare = giViewportDraw.Viewport()
                .GetNumPixelsInUnitSquare(giViewportDraw.Viewport().GetCameraTarget(), false);

            return pixelsInUnitSquare.ToViewportPrecision();
        }

        /// <summary>
        /// Non-real kinds use the supplied precision together with the drawable-layer render kind
        /// provider. RealObjectForVisualisation uses the override or the state controller's
        /// precision, and RealObjectForExport uses the plotting context. Any other kind throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private EntityDrawContext GetEntityDrawContext(EntityDrawKind entityDrawKind,
            PrecisionRange fakeObjectPrecision)
        {
            if (entityDrawKind.IsNotRealObject())
                return new EntityDrawContext(entityDrawKind, fakeObjectPrecision,
                    DrawableLayerRenderKindProvider.Instance);

            return entityDrawKind switch
            {
                EntityDrawKind.RealObjectForVisualisation => EntityDrawContext.Visualization(GetVisualisationPrecision()),
                EntityDrawKind.RealObjectForExport => EntityDrawContext.Plotting(),
                _ => throw new ArgumentOutOfRangeException(nameof(entityDrawKind), entityDrawKind, null)
            };
        }

        private PrecisionRange GetVisualisationPrecision()
        {
            // An active DrawPrecisionOverride takes precedence over the precision held by the
            // state controller.
            return DrawPrecisionOverride.TryGet(out var precision)
                ? precision
                : _objectGraphicStateController.GetPrecision();
        }

        /// <summary>
        /// Read fresh on every conversion. Inputs use 1/scale and outputs use scale, so a round
        /// trip at scale 1000 multiplies by 0.001 and then by 1000.
        /// </summary>
        private PositiveScalar GetDwgScale() => ViewRepresentation.DwgViewDataEntry.GetDwgScaleOrDefault();

        /// <summary>
        /// Each offset is scaled into application units, has the camera rotation undone, and is
        /// converted back with dwgScale. With ShowProjection set, each mediator is also replaced by
        /// one whose provider has dropped its projection transformation. The rebuilt collection is
        /// finally converted with dwgScale.
        /// </summary>
        private GripOffsetsCollection<ICustomGripData> ToGripOffsets(CadGripOffsetsCollection cadGripOffsets)
        {
            var dwgScale = GetDwgScale();
            var gripOffsetsCollection = new CadGripOffsetsCollection();
            foreach (var (gripData, cadOffset) in cadGripOffsets)
            {
                var offset = cadOffset.ToSpaceVector(1 / (double)dwgScale);
                offset = _projectionTransformationService.InverseCameraRotation(in offset);

                // The cast throws InvalidCastException unless every grip handed back by the host
                // is a CustomGripDataMediator.
                var customGripDataMediator = (CustomGripDataMediator)gripData;
                if (ShowProjection)
                {
                    // The cast succeeds for grips produced by SubGetCustomGripPoints, whose
                    // providers are transformable wrappers.
                    var transformableProvider =
                        (ITransformableCustomGripDataProvider)customGripDataMediator.CustomGripDataProvider;
                    var provider = transformableProvider.DropTransformation();

                    customGripDataMediator = customGripDataMediator.With(provider);
                }

                gripOffsetsCollection.Add(customGripDataMediator, offset.ToCadVector((double)dwgScale));
            }

            return gripOffsetsCollection.ToGripOffsets((double)dwgScale);
        }

        /// <summary>
        /// Without projection, the grip data is read directly; with projection, each provider first
        /// drops its transformation, so the representation sees untransformed grips.
        /// </summary>
        private ICustomGripData[] UnapplyTransformation(CustomGripDataMediator[] gripAppData)
        {
            if (!ShowProjection)
                return gripAppData.Select(g => g.CustomGripData).ToArray();

            return gripAppData.Select(g => UnapplyTransformation(g)).ToArray();
        }

        private static ICustomGripData UnapplyTransformation(CustomGripDataMediator gripAppData)
        {
            var transformableProvider =
                (ITransformableCustomGripDataProvider)gripAppData.CustomGripDataProvider;

            return transformableProvider.DropTransformation().GetGripData();
        }

        /// <summary>
        /// Pairs the chosen projection provider with this representation's untyped id.
        /// </summary>
        private ProjectionStorageData GetProjectionStorageDataAndWaitIfNeeded(EntityDrawKind entityDrawKind)
        {
            var provider = GetProjectionProviderAndWaitIfNeeded(entityDrawKind);
            return new ProjectionStorageData(provider, ViewRepresentation.Id.AsUntyped());
        }

        private IConcurrentProjectionProvider GetProjectionProviderAndWaitIfNeeded(EntityDrawKind drawKind)
        {
            // Export draws wait for this view's plot projection before getting a provider; every
            // other kind uses the drawing projection provider at once.
            return drawKind switch
            {
                EntityDrawKind.RealObjectForExport => _plotProjectionAwaiter.WaitProjectionAndGetProvider(
                    new ViewId(ViewRepresentation.DwgViewDataEntry.Id)),
                _ => _drawingProjectionProvider
            };
        }
    }
}
